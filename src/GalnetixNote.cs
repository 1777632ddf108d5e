/*
 * Holds the notification names for the application as public string constants, loosely grouped by
 * feature: startup and main tabs, paged card lists, video, live and recommendation panels,
 * history, giant-screen and movie-library lists, playback, touchpad input, live-house, login,
 * search and gaze. The class has no fields that change, no methods and no state. Because every
 * member is a const, its value is compiled into each place that uses it. Changing a value
 * therefore takes effect in other assemblies only once they are rebuilt.
 */
using UnityEngine;

/// <summary>
/// Nothing here needs an instance: each member is reached as GalnetixNote.NAME. The class adds no
/// behaviour beyond the strings themselves.
/// </summary>
public class GalnetixNote
{
    /// <summary>
    /// Each value spells its identifier exactly, with one exception at
    /// UPDATE_CATEGIANTSCREENCAT_LIST. A key can therefore usually be found by searching for either
    /// form. Values are plain strings, so two keys given the same text could not be told apart by
    /// any comparison of values; keep new values unique.
    /// </summary>
    public const string APP_START = "APP_START";
    public const string SHOW_MAIN_TAB = "SHOW_MAIN_TAB";
    public const string UPDATE_CATEGORY_LIST = "UPDATE_CATEGORY_LIST";
    public const string LOAD_CATEGORY_LIST = "LOAD_CATEGORY_LIST";
    public const string LOAD_CARD_LIST = "LOAD_CARD_LIST";
    public const string REFRESH_CARD_LIST = "REFRESH_CARD_LIST";
    /// <summary>
    /// Previous and next page keys come in pairs for each paged list: the card list here, and
    /// further down the history, giant-screen category, movie-library and search-result lists. A
    /// new paged list needs both keys of its pair.
    /// </summary>
    public const string LOAD_CARD_PREVIOUS_PAGE = "LOAD_CARD_PREVIOUS_PAGE";
    public const string LOAD_CARD_NEXT_PAGE = "LOAD_CARD_NEXT_PAGE";
    public const string LOAD_CARD_BY_NUM = "LOAD_CARD_BY_NUM";
    public const string UPDATE_VIDEO_SELECTION_ALBUM = "UPDATE_VIDEO_SELECTION_ALBUM"; 
	/// <summary>
	/// The selection, recommend, tidbits and wonderful-clips panels each get a REFRESH key plus
	/// their own SHOW and HIDE keys. No two panels share a show or hide value.
	/// </summary>
	public const string REFRESH_SELECTION_LIST = "REFRESH_SELECTION_LIST";
	public const string SHOW_PANEL_VIDEO_SELECTION = "SHOW_PANEL_VIDEO_SELECTION";
	public const string HIDE_PANEL_VIDEO_SELECTION = "HIDE_PANEL_VIDEO_SELECTION";
    public const string SHOW_CONTROL_PANEL_WHEN_LOCAL_TYPE_HIDE = "SHOW_CONTROL_PANEL_WHEN_LOCAL_TYPE_HIDE";
    public const string HIDE_CONTROL_PANEL_WHEN_LOCAL_TYPE_SHOW = "HIDE_CONTROL_PANEL_WHEN_LOCAL_TYPE_SHOW";
    /// <summary>
    /// The previous and next keys for selection here have a matching pair for recommend below
    /// (UPDATE_RECOMMEND_FOR_PREVIOUS_VIDEO and UPDATE_RECOMMEND_FOR_NEXT_VIDEO).
    /// </summary>
    public const string UPDATE_SELECTION_FOR_PREVIOUS_VIDEO = "UPDATE_SELECTION_FOR_PREVIOUS_VIDEO";
    public const string UPDATE_SELECTION_FOR_NEXT_VIDEO = "UPDATE_SELECTION_FOR_NEXT_VIDEO";
    public const string REFRESH_RECOMMEND_LIST = "REFRESH_RECOMMEND_LIST";
    public const string SHOW_PANEL_VIDEO_RECOMMEND = "SHOW_PANEL_VIDEO_RECOMMEND";
    public const string HIDE_PANEL_VIDEO_RECOMMEND = "HIDE_PANEL_VIDEO_RECOMMEND";
    public const string UPDATE_PANEL_LIVE_DETAILS = "UPDATE_PANEL_LIVE_DETAILS";
    public const string UPDATE_LIVE_SELECTION_TIDBITS = "UPDATE_LIVE_SELECTION_TIDBITS";
    public const string REFRESH_SELECTION_TIDBITS = "REFRESH_SELECTION_TIDBITS";
    public const string SHOW_PANEL_LIVE_TIDBITS = "SHOW_PANEL_LIVE_TIDBITS";
    public const string HIDE_PANEL_LIVE_TIDBITS = "HIDE_PANEL_LIVE_TIDBITS";
    public const string REFRESH_LIVE_PREVIEW_WONDERFUL_CLIPS_LIST = "REFRESH_LIVE_PREVIEW_WONDERFUL_CLIPS_LIST";
    public const string SHOW_PANEL_LIVE_PREVIEW_WONDERFUL_CLIPS = "SHOW_PANEL_LIVE_PREVIEW_WONDERFUL_CLIPS";
    public const string HIDE_PANEL_LIVE_PREVIEW_WONDERFUL_CLIPS = "HIDE_PANEL_LIVE_PREVIEW_WONDERFUL_CLIPS";
    public const string UPDATE_PANEL_LIVE_PREVIEW_WONDERFUL_CLIPS = "UPDATE_PANEL_LIVE_PREVIEW_WONDERFUL_CLIPS";
    public const string BACK_LIVE_PREVIEW_FROM_LIVE_BACK = "BACK_LIVE_PREVIEW_FROM_LIVE_BACK";
    public const string UPDATE_RECOMMEND_FOR_PREVIOUS_VIDEO = "UPDATE_RECOMMEND_FOR_PREVIOUS_VIDEO";
    public const string UPDATE_RECOMMEND_FOR_NEXT_VIDEO = "UPDATE_RECOMMEND_FOR_NEXT_VIDEO";
    public const string GET_CURRENT_CHANNEL_NAME = "GET_CURRENT_CHANNEL_NAME";
    public const string LOAD_HISTORY_CARD_LIST = "LOAD_HISTORY_CARD_LIST";
    public const string REFRESH_HISTORY_CARD_LIST = "REFRESH_HISTORY_CARD_LIST";
    public const string LOAD_HISTORY_PREVIOUS_PAGE="LOAD_HISTORY_PREVIOUS_PAGE";
    public const string LOAD_HISTORY_NEXT_PAGE="LOAD_HISTORY_NEXT_PAGE";
    public const string HIDE_HISTORY_CARD_LIST = "HIDE_HISTORY_CARD_LIST";
    /// <summary>
    /// Related giant-screen names are not spelled alike: CATEGIANTSCREEN here, but CATE_GIANTSCREEN
    /// in LOAD_CATE_GIANTSCREEN_LIST. Copy identifiers exactly rather than rebuilding them from a
    /// pattern.
    /// </summary>
    public const string UPDATE_CATEGIANTSCREEN_LIST = "UPDATE_CATEGIANTSCREEN_LIST";
    /// <summary>
    /// The value is "UPDATE_CATEGIANTSREENCAT_LIST", which differs from the identifier by a missing
    /// C. Code that compares against a typed literal must use that exact text; referring to the
    /// constant avoids the mismatch.
    /// </summary>
    public const string UPDATE_CATEGIANTSCREENCAT_LIST = "UPDATE_CATEGIANTSREENCAT_LIST";
    public const string LOAD_CARDCATEGIANT_PREVIOUS_PAGE = "LOAD_CARDCATEGIANT_PREVIOUS_PAGE";
    public const string LOAD_CARDCATEGIANT_NEXT_PAGE = "LOAD_CARDCATEGIANT_NEXT_PAGE";
    public const string LOAD_CATE_GIANTSCREEN_LIST = "LOAD_CATE_GIANTSCREEN_LIST";
    public const string LOAD_CATEGIANTSCREENCAT_LIST = "LOAD_CATEGIANTSCREENCAT_LIST";
    public const string REFRESH_GIANTCARD_LIST = "REFRESH_GIANTCARD_LIST";
    public const string REFRESH_MOVIELIBRARY_ENTRANCE = "REFRESH_MOVIELIBRARY_ENTRANCE";
    public const string SUBMIT_MOVIELIBRARYCAT_INFO="SUBMIT_MOVIELIBRARYCAT_INFO";//提交用户选择的电影库信息
    public const string GET_MOVIELIBRARY_INFO="GET_MOVIELIBRARY_INFO";//电影库入口点击某一分类时获取相应电影库查询信息
    public const string LOAD_CATE_MOVIELIBRARY_LIST = "LOAD_CATE_MOVIELIBRARY_LIST";
    public const string REFRESH_CATE_MOVIELIBRARY_LIST = "REFRESH_CATE_MOVIELIBRARY_LIST";
    /// <summary>
    /// NEXT comes before PREVIOUS in this pair and the search-result pair, but after it in the card
    /// and history pairs; order of declaration has no effect on the values.
    /// </summary>
    public const string LOAD_CARD_MOVIELIBRARY_NEXT_PAGE="LOAD_CARD_MOVIELIBRARY_NEXT_PAGE";
    public const string LOAD_CARD_MOVIELIBRARY_PREVIOUS_PAGE="LOAD_CARD_MOVIELIBRARY_PREVIOUS_PAGE";
    public const string LOAD_CARD_SEARCHRESULT_NEXT_PAGE = "LOAD_CARD_SEARCHRESULT_NEXT_PAGE";
    public const string LOAD_CARD_SEARCHRESULT_PREVIOUS_PAGE="LOAD_CARD_SEARCHRESULT_PREVIOUS_PAGE";
    public const string REFRESH_LIVECARD_LIST = "REFRESH_LIVECARD_LIST";
    public const string HIDE_FLIPBUTTON = "HIDE_FLIPBUTTON";
    /// <summary>
    /// Unlike its neighbours, this value is mixed case. The == operator on strings compares
    /// ordinally and is case-sensitive, so "CLICK_CATEGORY_ITEM" would not match it.
    /// </summary>
    public const string Click_CATEGORY_ITEM="Click_CATEGORY_ITEM";

    public const string SAVE_CARD_LIST_PN="SAVE_CARD_LIST_PN";
    
    //bgm broadcast
    public const string ACTIVE_BGMBUTTON = "ACTIVE_BGMBUTTON";
    /// <summary>
    /// ACTIVE_BGMBUTTON, not SHOW_, is the partner of HIDE_BGMBUTTON.
    /// </summary>
    public const string HIDE_BGMBUTTON = "HIDE_BGMBUTTON";

    public const string START_PLAY_VIDEO = "START_PLAY_VIDEO";
    public const string START_PLAY_LIVEHOUSE = "START_PLAY_LIVEHOUSE";
    // 隐藏顶部登录和搜索框
    public const string HIDE_MAIN_UI = "HIDE_MAIN_UI";
    public const string SHOW_MAIN_UI = "SHOW_MAIN_UI";
    // hide home ball area ,category and albums when play started
    public const string HIDE_MAIN_SCENE = "HIDE_MAIN_SCENE";
    public const string SHOW_MAIN_SCENE = "SHOW_MAIN_SCENE";

    /// <summary>
    /// Playback keys: one start key each for video and live-house, one end key, and two
    /// stop-and-go-home variants. PAUSE_VIDEO and RESUME_VIDEO form their own pair.
    /// </summary>
    public const string END_PLAY_VIDEO = "END_PLAY_VIDEO";
    public const string ON_FIRST_FRAME_READY = "ON_FIRST_FRAME_READY";
    public const string STOP_VIDEO_IMMEDIATELY_AND_GOHOME = "STOP_VIDEO_IMMEDIATELY_AND_GOHOME"; //  immediately
    public const string STOP_VIDEO_AND_GOHOME = "STOP_VIDEO_AND_GOHOME"; // with animation
    public const string PAUSE_VIDEO = "PAUSE_VIDEO";
    public const string RESUME_VIDEO = "RESUME_VIDEO";

    public const string NEXT_VIDEO = "NEXT_VIDEO";
    public const string CURRENT_VIDEO = "CURRENT_VIDEO";

    public const string LIVE_STATUS_OBSERVE = "LIVE_STATUS_OBSERVE";
    public const string LIVE_COUNT_DOWN = "LIVE_COUNT_DOWN";
    public const string LIVE_DURATION = "LIVE_DURATION";

    public const string SHOW_VIDEO_MASK="SHOW_VIDEO_MASK";
    public const string HIDE_VIDEO_MASK = "HIDE_VIDEO_MASK";

    public const string RELOAD_VIDEO = "RELOAD_VIDEO";
    //input related
	public const string INPUT_BACK = "INPUT_BACK";

	//touchpad event
	public const string INPUT_SLIDE_RIGHT = "INPUT_SLIDE_RIGHT";
	/// <summary>
	/// Each gesture family, SLIDE, LONG_SLIDE and SLIDING, has one key per direction: right, left,
	/// up and down. The long family also has INPUT_LONG_READY and separate cancel keys for the
	/// left-right and up-down axes.
	/// </summary>
	public const string INPUT_SLIDE_LEFT = "INPUT_SLIDE_LEFT";
    public const string INPUT_SLIDE_UP = "INPUT_SLIDE_UP";
    public const string INPUT_SLIDE_DOWN = "INPUT_SLIDE_DOWN";
    public const string INPUT_LONG_SLIDE_RIGHT = "INPUT_LONG_SLIDE_RIGHT";
    public const string INPUT_LONG_SLIDE_LEFT = "INPUT_LONG_SLIDE_LEFT";
    public const string INPUT_LONG_SLIDE_UP = "INPUT_LONG_SLIDE_UP";
    public const string INPUT_LONG_SLIDE_DOWN = "INPUT_LONG_SLIDE_DOWN";
    public const string INPUT_LONG_LR_CANCEL = "INPUT_LONG_LR_CANCEL";
    public const string INPUT_LONG_UD_CANCEL = "INPUT_LONG_UD_CANCEL";
    public const string INPUT_LONG_READY = "INPUT_LONG_READY";
    public const string INPUT_SLIDING_RIGHT = "INPUT_SLIDING_RIGHT";
    public const string INPUT_SLIDING_LEFT = "INPUT_SLIDING_LEFT";
    public const string INPUT_SLIDING_UP = "INPUT_SLIDING_UP";
    public const string INPUT_SLIDING_DOWN = "INPUT_SLIDING_DOWN";

    /// <summary>
    /// Three PAGE show and hide pairs, for the home ball area, the home album and the video scene.
    /// They are separate from the HIDE_MAIN_SCENE and SHOW_MAIN_SCENE pair above.
    /// </summary>
    public const string PAGE_SHOW_HOME_BALL_AREA = "PAGE_SHOW_HOME_BALL_AREA";
	public const string PAGE_HIDE_HOME_BALL_AREA = "PAGE_HIDE_HOME_BALL_AREA";
    public const string PAGE_SHOW_HOME_ALBUM = "PAGE_SHOW_HOME_ALBUM";
    public const string PAGE_HIDE_HOME_ALBUM = "PAGE_HIDE_HOME_ALBUM";
	public const string PAGE_SHOW_VIDEO_SCENE = "PAGE_SHOW_VIDEO_SCENE";
	public const string PAGE_HIDE_VIDEO_SCENE = "PAGE_HIDE_VIDEO_SCENE";

	/// <summary>
	/// Three trysee keys: a message key, an end key and a key that hides the message. There is no
	/// separate show key.
	/// </summary>
	public const string TRYSEE_VIDEO_MESS = "TRYSEE_VIDEO_MESS";
	public const string TRYSEE_VIDEO_END = "TRYSEE_VIDEO_END";
	public const string HIDE_TRYSEE_MESS = "HIDE_TRYSEE_MESS";

	public const string LOGIN_VIEW_CLOSE = "LOGIN_VIEW_CLOSE";

    // up info
    public const string CHECK_UPS_INFO = "CHECK_UPS_INFO";

    public const string UPDATE_TRYSEE_POSITION = "UPDATE_TRYSEE_POSITION";
    public const string REPORT_VODVV = "REPORT_VODVV";

    /// <summary>
    /// Two show keys, SHOW_CONTROL_PLAY and SHOW_CONTROL_PLAY_FOR_GAZE, share the single
    /// HIDE_CONTROL_PLAY key.
    /// </summary>
    public const string SHOW_CONTROL_PLAY = "SHOW_CONTROL_PLAY";
	public const string SHOW_CONTROL_PLAY_FOR_GAZE = "SHOW_CONTROL_PLAY_FOR_GAZE";
	public const string HIDE_CONTROL_PLAY = "HIDE_CONTROL_PLAY";
	public const string SHOW_PLAY_VIDEO_MENU = "SHOW_PLAY_VIDEO_MENU";
	public const string HIDE_PLAY_VIDEO_MENU = "HIDE_PLAY_VIDEO_MENU";
    //liveHouse
    public const string SHOW_LIVE_HOUSE_ENTRY = "SHOW_LIVE_HOUSE_ENTRY";
    public const string HIDE_LIVE_HOUSE_ENTRY = "HIDE_LIVE_HOUSE_ENTRY";
    public const string LOAD_LIVE_HOUSE_DATA = "LOAD_LIVE_HOUSE_DATA";
    public const string APPLICATION_PAUSE = "APPLICATION_PAUSE";
    public const string LIVE_HOUSE_STATUS_OBSERVE = "LIVE_HOUSE_STATUS_OBSERVE";
    public const string UPDATE_LIVE_HOUSE_INFO = "UPDATE_LIVE_HOUSE_INFO";
    public const string SHOW_WAITING_ROOM = "SHOW_WAITING_ROOM";
    /// <summary>
    /// PLAY_BGM has two stop counterparts, STOP_BGM_ANIMATION and STOP_BGM_DIRECT, rather than one.
    /// </summary>
    public const string PLAY_BGM = "PLAY_BGM";
    public const string STOP_BGM_ANIMATION = "STOP_BGM_ANIMATION";
    public const string STOP_BGM_DIRECT = "STOP_BGM_DIRECT";
    public const string HIDE_WAITING_ROOM = "HIDE_WAITING_ROOM";

    //涉及user信息的token
    public const string USER_LOGIN = "USER_LOGIN";
    /// <summary>
    /// USER_LOGIN and USER_LOGOUT pair up; USER_VIP_IDENTIFY stands alone.
    /// </summary>
    public const string USER_LOGOUT = "USER_LOGOUT";
    public const string USER_VIP_IDENTIFY = "USER_VIP_IDENTIFY";

    public const string POP_CONFIRM_TOAST = "POP_CONFIRM_TOAST";
    public const string HIDE_CONFIRM_TOAST = "HIDE_CONFIRM_TOAST";

    // from UPlayer
    public const string INIT_APP_WITH_INTENT = "INIT_APP_WITH_INTENT";
    /// <summary>
    /// INIT_APP_WITH_INTENT and this key sit under the UPlayer heading, apart from the other
    /// playback keys.
    /// </summary>
    public const string ON_HISTORY_REPORT_COMPLETE = "ON_HISTORY_REPORT_COMPLETE";

    public const string SHOW_RESUMEPLAY_PANEL = "SHOW_RESUMEPLAY_PANEL";
    public const string HIDE_RESUMEPLAY_PANEL = "HIDE_RESUMEPLAY_PANEL";

    //search result
    public const string SEARCH_RESULT_BACK="SEARCH_RESULT_BACK";
    /// <summary>
    /// RECOMAND is spelled this way in both the identifier and the value, unlike the RECOMMEND keys
    /// above. Match it exactly as written.
    /// </summary>
    public const string SEARCH_RECOMAND_BACK="SEARCH_RECOMAND_BACK";
    public const string SEARCH_RESULT_TITLE = "SEARCH_RESULT_TITLE";
    public const string SEARCH_RESULT_CURRENTPAGE = "SEARCH_RESULT_CURRENTPAGE";

    //gaze show or hide
    public const string GAZE_SHOW= "GAZE_SHOW";
    /// <summary>
    /// GAZE_SHOW and GAZE_HIDE close the list as the last show and hide pair.
    /// </summary>
    public const string GAZE_HIDE = "GAZE_HIDE";
}
