/*
 * Holds string constants for analytics reporting, grouped into event IDs, labels, page names, page
 * IDs, tracking codes for tabs, pages and buttons, exposure names and click names. The class has
 * no behaviour; callers pass these values to reporting code elsewhere. The values are compared as
 * exact, case-sensitive strings, so changing one changes what gets reported, and some values
 * repeat or extend others, as the notes below point out.
 */
using UnityEngine;

/// <summary>
/// Because these are const fields, C# copies each value into the code that uses it, so a change
/// only takes effect where that code is recompiled.
/// </summary>
public class GalnetixReportConst
{
	#region Event Name
	//观看直播的累积时长，单位：ms
	public const string EventID_beltetecPlaytime = "beltetecPlaytime";
	/// <summary>
	/// Variants such as Sub, Percent, BySeek, ByType and ByVV have values distinct from the base
	/// ID, so each is a separate event name.
	/// </summary>
	public const string EventID_beltetecSubPlaytime = "beltetecSubPlaytime";
	//片库界面播放串网观看时长百分比
	public const string EventID_beltetecPlaytimePercent = "beltetecPlaytimePercent";
	//片库界面播放菜单分类列表观看时长百分比
	public const string EventID_beltetecSubPlaytimePercent = "beltetecSubPlaytimePercent";
	//当前用户在主界面停留时长
	public const string EventID_beltetecGazeHome = "beltetecGazeHome";
	//当前用户VR界面停留时长
	public const string EventID_beltetecGazeVR = "beltetecGazeVR";
	//当前用户电影界面停留时长
	public const string EventID_beltetecGazeMovie = "beltetecGazeMovie";
	//当前用户频道点播率
	public const string EventID_beltetecChannelClick = "beltetecChannelClick";
	//当前用户专辑点击率
	public const string EventID_beltetecAlbumClick = "beltetecAlbumClick";
	//广告点击率
	public const string EventID_beltetecBillboard = "BeltetecBillboard";
	//用户登陆完成时
	public const string EventID_beltetecAccountLogin = "account_login";
	//点击顶部菜单切换分类/切换到VR看看界面
	public const string EventID_beltetecClickTab = "ClickTab";
	//片库界面执行操作
	public const string EventID_koovrpianku = "pianku";
	//播放器加载时长
	public const string EventID_beltetecVideoLoadtime = "beltetecVideoLoadtime";
	public const string EventID_beltetecVideoLoadtimeBySeek = "beltetecVideoLoadtimeBySeek";
	/// <summary>
	/// Unlike the neighbouring ByType IDs, its value stops at "By_" and ends with an underscore.
	/// </summary>
	public const string EventID_beltetecVideoLoadtimeByType = "beltetecVideoLoadtimeBy_";
	//播放器rebuffer起始时间
	public const string EventID_beltetecVideoBufferStart = "beltetecVideoBufferStart";
	public const string EventID_beltetecVideoBufferStartByType = "beltetecVideoBufferStartByType";
	public const string EventID_beltetecVideoBufferStartByVV = "beltetecVideoBufferStartByVV";
	//播放器播放次数
	public const string EventID_beltetecVideoPlayer = "beltetecVideoPlayer";
	public const string EventID_beltetecVideoPlayerByType = "beltetecVideoPlayerByType";
	//播放器离开率
	public const string EventID_beltetecVideoPlayerLeaveRate = "beltetecVideoPlayerLeaveRate";
	public const string EventID_beltetecVideoPlayerLeaveRateByType = "beltetecVideoPlayerLeaveRateByType";
	#endregion

	#region Label
	/// <summary>
	/// The direction and playback labels below use lowercase values that match their names.
	/// </summary>
	public const string LABEL_RIGHT = "right";

	public const string LABEL_LEFT = "left";

	public const string LABEL_UP = "up";

	public const string  LABEL_DOWN = "down";

    public const string LABEL_ACTIVE = "active";

	public const string LABEL_PLAY = "play";

	public const string LABEL_PAUSE = "pause";

	public const string LABEL_PREVIOUS = "previous";

	public const string LABEL_NEXT = "next";

	public const string LABEL_NEXTAUTO = "nextauto";

	public const string LABEL_SEEK = "seek";

	public const string LABEL_QUIT = "quit";

	public const string LABEL_RECENTER = "recenter";

	public const string LABEL_LOCKVIEW = "lockview";
	
	public const string LABEL_SLIDEUP = "slideup";

	public const string LABEL_SLIDEDOWN = "slidedown";

	public const string LABEL_SLIDELEFT = "slideleft";

	public const string LABEL_SLIDERIGHT = "slideright";

	/// <summary>
	/// The slow slide values differ from the plain slide values above, so the two kinds stay
	/// distinguishable.
	/// </summary>
	public const string LABEL_SLOW_SLIDE_UP = "slowslideup";

	public const string LABEL_SLOW_SLIDE_DOWN = "slowslidedown";

	public const string LABEL_SLOW_SLIDE_RIGHT = "slowslideright";

	public const string LABEL_SLOW_SLIDE_LEFT = "slowslideleft";

	public const string LABEL_ALL_SECTIONS = "all";
		
	/// <summary>
	/// Its value equals EventId_LiveHouse below, so a received value alone does not tell which of
	/// the two constants produced it.
	/// </summary>
	public const string LABEL_LIVEHOUSE = "LiveHouse";

	public const string LABEL_NEWLIVEHOUSE = "NewLiveHouse";
	//live使用client event id
	public const string EventId_LiveHouse = "LiveHouse";

	//live frame
	public const string EventId_LiveHouseViewTime = "LiveHouseViewTime";
	/// <summary>
	/// These constants carry no LABEL_ or EventID_ prefix, and their values equal their names as
	/// written.
	/// </summary>
	public const string InLiveHouse = "InLiveHouse";
	//live abtest使用
	public const string CickShow = "CickShow";
	/// <summary>
	/// The names and values are used exactly as spelled here; a reader matching on them must use
	/// the same spelling.
	/// </summary>
	public const string CickAD = "CickAD";
	public const string CickStopButten = "CickStopButten";
	public const string CickStarButten = "CickStarButten";
	//account
	public const string LABEL_ACCOUNT = "account";
	//切换tab
	public const string LABEL_PREVIOUSTAB = "previous_tab";
	/// <summary>
	/// These tab labels use underscores in their values, unlike most other labels in this region.
	/// </summary>
	public const string LABEL_NEXTTAB = "next_tab";
	//在任意tab下左右往复运动（点击页面的>和<来切换tab）
	public const string LABEL_PREVIOUS_PAGE = "previous_page";
	public const string LABEL_NEXT_PAGE = "next_page";
	
	public const string LABEL_LOCAL = "local";

	public const string LABEL_HISTORY = "history";

	public const string LABEL_VIDEOCOLLECTION = "videocollection";
	
	public const string LABEL_ACCOUNT_LOGIN = "login";

	public const string LABEL_ACCOUNT_EXIT = "exit";

	public const string LABEL_ACCOUNT_LOGOUT = "logout";

	public const string LABEL_ACCOUNT_KEYBOARD = "keyboard";

	public const string LABEL_ACCOUNT_TEXTINPUT = "textinput";

	public const string LABEL_RECOMMEND_CARD_CLICK = "Recommend";

    public const string LABEL_RECOMMEND_CARD_NEXT = "RecommendNext";

    public const string LABEL_RECOMMEND_CARD_SCROLL = "RecommendScroll";

	/// <summary>
	/// Its value equals its own constant name, unlike the other card labels, whose values are short
	/// words.
	/// </summary>
	public const string LABEL_TIDBITS_CARD_CLICK = "LABEL_TIDBITS_CARD_CLICK";

	public const string LABEL_LIVE_RECOMMEND_CARD_CLICK = "liveRecommend";
	//popupwindow
	//选集
	public const string LABEL_VIDEO_SELECTION_EPISODE = "Episode";
	//列表
	public const string LABEL_VIDEO_SELECTION_LIST = "List";
	//列表滚轮
	public const string LABEL_VIDEO_SELECTION_LIST_SCROLL = "ListScroll";
	//选集滚轮
	public const string LABEL_VIDEO_SELECTION_EPISODE_SCROLL = "EpisodeScroll";
	//选集单击
	public const string LABEL_VIDEO_SELECTION_EPISODE_SCROLL_CLICK = "EpisodeScrollClick";
	//列表单击
	public const string LABEL_VIDEO_SELECTION_LIST_SCROLL_CLICK = "ListScrollClick";

	//切换分类菜单
	public const string LABEL_PIANKU_SELECT = "select";

    #endregion

    //PageName

    public const string Page_360 = "Page_360";

	/// <summary>
	/// Every Page_ constant has a value identical to its name.
	/// </summary>
	public const string Page_Local = "Page_Local";

	public const string Page_Live = "Page_Live";

	public const string Page_Cimema = "Page_Cimema";

	public const string Page_History = "Page_History";

	public const string Page_Login = "Page_Login";

    public const string Page_Live_Preview = "Page_Live_Preview";

	public const string Page_Cimema_Movie = "Page_Cimema_Movie";

	public const string Page_Cimema_Drama = "Page_Cimema_Drama";

	public const string Page_Cimema_Show = "Page_Cimema_Show";

	public const string Page_Cimema_Comic = "Page_Cimema_Comic";

	public const string Page_Album = "Page_Album";
    
    public const string Page_Navigation = "Page_Navigation"; 

    //PageID
    public const string Name_Page_Live_PreView = "page_youkuvrproliveplay1";

	/// <summary>
	/// Most page IDs share one lowercase prefix; Name_Page_Login and Name_Page_Album below use
	/// Chinese text instead.
	/// </summary>
	public const string Name_Page_360 = "page_youkuvrpro360";

	public const string Name_Page_Local = "page_youkuvrprolocal";

	public const string Name_Page_Live = "page_youkuvrprolive";

	public const string Name_Page_Cimema = "page_youkuvrpromovie";

	public const string Name_Page_History = "page_youkuvrprohistory";

	public const string Name_Page_Navigation = "page_youkuvrpronavigation";

	public const string Name_Page_Cimema_Comic = "page_youkuvrprocomiclibrary";

	public const string Name_Page_Cimema_Drama = "page_youkuvrprodramalibrary";

	public const string Name_Page_Cimema_Movie = "page_youkuvrprolibrary";

	public const string Name_Page_Cimema_Show = "page_youkuvrproshowlibrary";

	public const string Name_Page_Login = "PRO登陆";

	public const string Name_Page_Album = "PRO专辑";

    //TabPage
    public const string SPM_Page_Tab_360 = "a2h4x.9518114.topleft.360";

	/// <summary>
	/// Each tab code is the SPM_Page_Navigation value followed by a position segment and a tab
	/// name; local and history use the topright segment, the rest topleft.
	/// </summary>
	public const string SPM_Page_Tab_Local = "a2h4x.9518114.topright.local";

	public const string SPM_Page_Tab_Live = "a2h4x.9518114.topleft.live";

	public const string SPM_Page_Tab_Cimema = "a2h4x.9518114.topleft.movie";

	public const string SPM_Page_Tab_Login = "a2h4x.9518114.topleft.login";

	public const string SPM_Page_Tab_History = "a2h4x.9518114.topright.history";

    //Page

	public const string SPM_Page_360 = "a2h4x.9517550";

	/// <summary>
	/// Page codes have two dot-separated segments; the button codes below extend some of them.
	/// </summary>
	public const string SPM_Page_Live_Preview = "a2h4x.9517683";

	public const string SPM_Page_Local = "a2h4x.9517589";

	public const string SPM_Page_Live = "a2h4x.9517571";

	public const string SPM_Page_History = "a2h4x.9517594";

	public const string SPM_Page_Cimema = "a2h4x.9517562";

	public const string SPM_Page_Cimema_Comic = "a2h4x.9529220";

	public const string SPM_Page_Cimema_Drama = "a2h4x.9529073";

	public const string SPM_Page_Cimema_Movie = "a2h4x.9529039";

	public const string SPM_Page_Cimema_Show = "a2h4x.9529173";

	public const string SPM_Page_Navigation = "a2h4x.9518114";

    //button
	public const string SPM_Page_Local_Next = "a2h4x.9517589.local.pagedown";

	/// <summary>
	/// Local button codes all start with the SPM_Page_Local value, then ".local." and an action.
	/// </summary>
	public const string SPM_Page_Local_Previous = "a2h4x.9517589.local.pageup";

	public const string SPM_Page_Local_Back = "a2h4x.9517589.local.back";

	public const string SPM_Page_Local_Card = "a2h4x.9517589.local.hori";

	/// <summary>
	/// Live button codes start with the SPM_Page_Live value, then ".live." and an action.
	/// </summary>
	public const string SPM_Page_Live_Next = "a2h4x.9517571.live.pagedown";

	public const string SPM_Page_Live_Previous = "a2h4x.9517571.live.pageup";

	/// <summary>
	/// These extend the SPM_Page_360 value with ".tab." and a direction.
	/// </summary>
	public const string SPM_Page_360_tabup = "a2h4x.9517550.tab.up";

	public const string SPM_Page_360_tabdown = "a2h4x.9517550.tab.down";

    //Exposure
	public const string Exposure_360Video = "360videoexposure";

	/// <summary>
	/// The exposure values are lowercase words that differ from their constant names.
	/// </summary>
	public const string Exposure_CinemaVideo = "movievideoexposure";

	public const string Exposure_LiveVideo = "livevideoexposure";

    // Click 
	public const string Click_tab_360 = "Click_tab_360";

	/// <summary>
	/// Every Click_ constant from here on has a value identical to its name.
	/// </summary>
	public const string Click_tab_live = "Click_tab_live";

	public const string Click_tab_cinema = "Click_tab_cinema";

	public const string Click_tab_login = "Click_tab_login";

	public const string Click_tab_local = "Click_tab_local";

	public const string Click_tab_history = "Click_tab_history";

	public const string Click_local_next = "Click_local_next";

	public const string Click_local_card = "Click_local_card";

	public const string Click_local_previous = "Click_local_previous";

	public const string Click_local_back = "Click_local_back";

	public const string Click_live_next = "Click_live_next";

	public const string Click_live_previous = "Click_live_previous";

	public const string Click_360_flip = "Click_360_flip";

	public const string Click_360_tab_next = "Click_360_tab_next";

	public const string Click_360_tab_previous = "Click_360_tab_previous";
	//切换page
	public const string Click_switch_page = "Click_switch_page";

    public const string Click_video_card = "Click_video_card";
    //切换tab
    public const string Click_tab = "Click_tab";

	/// <summary>
	/// Tab direction clicks are separate from Click_tab, which stands alone.
	/// </summary>
	public const string Click_tab_up = "Click_tab_up";

	public const string Click_tab_down = "Click_tab_down";
	//点击“翻转”按钮
	public const string Click_filp = "Click_filp";
	//查看我的点击事件
	public const string Click_library = "Click_library";
	//播放视频
	public const string Click_hotSearch = "Click_hotSearch";
	//清空搜索记录
	public const string Click_histroySearch = "Click_histroySearch";
	//搜索面板
	public const string Click_searchPanel = "Click_searchPanel";
}
