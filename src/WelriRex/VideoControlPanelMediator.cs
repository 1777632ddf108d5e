/*
 * Connects the video control panel view to the PureMVC notification bus and drives playback
 * through LorsaNexManager and its movie controller. The constructor routes the view's button
 * events (play, pause, stop, next, previous, seek, volume, lock, rotate/dimension change) to
 * handler methods. HandleNotification reacts to app-wide notifications: starting, reloading and
 * ending playback, live status, remote-input seeking and trial info. Most playback paths meet in
 * StartPlayVideo, which stops the old movie, starts the new one, chooses the scene and panel
 * layout, then applies one panel configuration. Several ContentItemVO fields and the
 * isUpdateRecord/isUpdateRecommendList flags carry state between notifications and the
 * previous/next handlers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using LorsaNex;
using Galnetix.VRPro.Report;
using Galnetix.VRPro.Ups;
using WelriRex;
using LitJson;
using System;

namespace WelriRex
{
/// <summary>
/// Mediator registered under NAME; all view access goes through the View property.
/// </summary>
public class VideoControlPanelMediator : Mediator,IMediator
{
	#region Member
	/// <summary>
	/// Declared with new so it hides the base NAME; it is also the key passed to the base
	/// constructor.
	/// </summary>
	public new const string NAME = "VideoControlPanelMediator";
	/// <summary>
	/// While true, the next START_PLAY_VIDEO stores its item in record_cardItemVO and clears this
	/// flag. StopVideo and the fallback branches of LastVideo/NextVideo set it again, so the item
	/// they start becomes the new record.
	/// </summary>
	public bool isUpdateRecord=true;
	/// <summary>
	/// Set by the fallback branches of LastVideo/NextVideo. The next START_PLAY_VIDEO then sends
	/// UPDATE_RECOMMEND_FOR_PREVIOUS_VIDEO once and clears it. StopVideo also clears it.
	/// </summary>
	public bool isUpdateRecommendList=false;
	/// <summary>
	/// Captured at END_PLAY_VIDEO before the lock screen is closed. ON_FIRST_FRAME_READY relocks
	/// the screen when it is true. StopVideo resets it.
	/// </summary>
	bool previousIsLockScreen=false;
	/// <summary>
	/// Invoked by the view's stop event and by STOP_VIDEO_AND_GOHOME; both null-check it first.
	/// </summary>
	public System.Action OnBtnBack;
	/// <summary>
	/// Item most recently started by START_PLAY_VIDEO, NEXT_VIDEO or RELOAD_VIDEO;
	/// RotateDimensionChange edits its data and restarts it.
	/// </summary>
	private ContentItemVO current_cardItemVO;
	/// <summary>
	/// After START_PLAY_VIDEO or RELOAD_VIDEO this holds the same item as current_cardItemVO.
	/// CURRENT_VIDEO nulls it, which turns a later NEXT_VIDEO into a no-op.
	/// </summary>
	private ContentItemVO next_cardItemVO;
	private static bool LAST_NEXT=false;
	/// <summary>
	/// Anchor item passed to CardListProxy by the fallback branches of LastVideo/NextVideo and sent
	/// with UPDATE_RECOMMEND_FOR_NEXT_VIDEO.
	/// </summary>
	private ContentItemVO record_cardItemVO;
	/// <summary>
	/// Assigned near the end of StartPlayVideo. The Apply*PanelConf methods, Seek, the live
	/// notifications and the trial logic all read it.
	/// </summary>
	private ContentItemVO currentCardItem;
	#endregion

	#region 构造
	/// <summary>
	/// Subscribes a handler to each view event; view must be non-null because View is dereferenced
	/// at once.
	/// </summary>
	public VideoControlPanelMediator(VideoControlPlayPanel view) : base(NAME, view)
	{
		View.OnPlayVideo += new Action(PlayVideo);
		View.OnPauseVideo+= new Action (PauseVideo);
		View.OnStopVideo+= new Action (OnStopVideo);
		View.OnNextVideo+= new Action (NextVideo);
		View.OnLastVideo+= new Action (LastVideo);
		View.OnSeek += new Action<float, int> (Seek);
		View.OnVolume += new Action<float> (VolumeChange);
		View.OnLockView+=new Action(LockScreenView);
		View.OnRotateDimensionChange+=new Action<int,int,int>(RotateDimensionChange);
	}

	private VideoControlPlayPanel View
	{
		get{return (VideoControlPlayPanel)ViewComponent; }
	}
	
	#endregion

	#region 私有
	/// <summary>
	/// Returns true in the play scene, or when the live preview page is on top. It gates going
	/// home, end-of-play handling and remote-input seeking.
	/// </summary>
	bool isControlPanelControllable(){
		bool flag= LorsaNexManager.PLAY_SCENE;
		if(WelriRexPage.IsTopPage<PageLivePreview>()){
			flag=true;
		}
		return flag;
	}
	
	/// <summary>
	/// Shows the lock page, then hides the control panel so only the lock page remains visible.
	/// </summary>
	void LockScreenView(){
		WelriRexPage.ShowPage<PageLockScreen> ();
		View.HideView ();
	}
	
	/// <summary>
	/// Acts only while the screen manager reports a lock. It restores the panel with the movie part
	/// hidden (false).
	/// </summary>
	void UnlockScreenView(){
		if (GalnetixScreenManager.Instance.lockView) {
			WelriRexPage.ClosePage<PageLockScreen> ();
			View.ShowView (false);
		}
	}
	
	/// <summary>
	/// Writes the chosen rotate, dimension and transcoding types into the current item's data and
	/// restarts it with reload=true. It then persists the choice. current_cardItemVO must be
	/// non-null.
	/// </summary>
	private void RotateDimensionChange(int rotate,int dimension,int transcoding)
	{
		current_cardItemVO.data.rotateType = rotate;
		current_cardItemVO.data.dimensionType = dimension;
		current_cardItemVO.data.transcodingType = transcoding;
		StartPlayVideo(current_cardItemVO, true);

		// For example, rotate 1, dimension 0, transcoding 2 are serialised by LitJson into a JSON
		// object holding those three values.
		LocalVideoPlayParameter parameter=new LocalVideoPlayParameter(){rotateType = rotate, dimensionType = dimension, transcodingType = transcoding};
		string value=JsonMapper.ToJson(parameter);
		// StartPlayVideo has just set CurrentPlayVideo to current_cardItemVO, so the PlayerPrefs
		// key is that item's name.
		string key=LorsaNexManager.CurrentPlayVideo.name;
		PlayerPrefs.SetString(key,value);
	}
	
	/// <summary>
	/// Only forwards to OnBtnBack; it does not stop the movie itself.
	/// </summary>
	private void OnStopVideo(){
		if (OnBtnBack != null) {
			OnBtnBack.Invoke ();
		}
	}
	#endregion
	
	#region buttonClick
	public void ShowVideoPlay(){
	}
	
	/// <summary>
	/// Performs the full StopVideo teardown, including flag resets and reports.
	/// </summary>
	public void HideVideoPlay(){
		StopVideo ();
	}

	#endregion
	#region Facade
	public override void OnRegister()
	{		
		base.OnRegister();
	}

	/// <summary>
	/// Every name here is matched by name in HandleNotification. A name without its own case falls
	/// to the default branch, which only logs an error.
	/// </summary>
	public override IEnumerable<string> ListNotificationInterests
	{
		get{			
			IList<string> ret = new List<string>();
			ret.Add(GalnetixNote.SHOW_CONTROL_PLAY);
			ret.Add(GalnetixNote.HIDE_CONTROL_PLAY);
			ret.Add(GalnetixNote.START_PLAY_VIDEO);
			ret.Add(GalnetixNote.END_PLAY_VIDEO);
			ret.Add(GalnetixNote.SHOW_CONTROL_PLAY_FOR_GAZE);
			ret.Add(GalnetixNote.STOP_VIDEO_IMMEDIATELY_AND_GOHOME);
			ret.Add(GalnetixNote.STOP_VIDEO_AND_GOHOME);
			ret.Add(GalnetixNote.PAUSE_VIDEO);
			ret.Add(GalnetixNote.RESUME_VIDEO);
			ret.Add(GalnetixNote.LIVE_STATUS_OBSERVE);
			ret.Add(GalnetixNote.LIVE_COUNT_DOWN);
			ret.Add(GalnetixNote.LIVE_DURATION);
			ret.Add(GalnetixNote.NEXT_VIDEO);
			ret.Add(GalnetixNote.CURRENT_VIDEO);
			ret.Add(GalnetixNote.INPUT_LONG_SLIDE_RIGHT);
			ret.Add(GalnetixNote.INPUT_LONG_SLIDE_LEFT);
			ret.Add(GalnetixNote.INPUT_LONG_LR_CANCEL);
			ret.Add(GalnetixNote.APPLICATION_PAUSE);
			ret.Add(GalnetixNote.RELOAD_VIDEO);
			ret.Add(GalnetixNote.SHOW_CONTROL_PANEL_WHEN_LOCAL_TYPE_HIDE);
			ret.Add (GalnetixNote.HIDE_CONTROL_PANEL_WHEN_LOCAL_TYPE_SHOW);
			ret.Add(GalnetixNote.USER_VIP_IDENTIFY);
			ret.Add(GalnetixNote.LOGIN_VIEW_CLOSE);
			ret.Add (GalnetixNote.CHECK_UPS_INFO);
			ret.Add(GalnetixNote.ON_FIRST_FRAME_READY);
			return ret;
		}
	}

	public override void HandleNotification(INotification note)
	{
		switch(note.Name)
		{
		// Pause/resume come from outside the panel, so the view methods update its own play/pause
		// state too.
		case GalnetixNote.PAUSE_VIDEO:
			View.PauseOutside();
			break;
		case GalnetixNote.RESUME_VIDEO:
			View.ResumeOutside();
			break;
		// The body is cast with as, so a body that is not a ContentItemVO gives null and fails at
		// isLocalVideo. Local files switch the network monitor off; online items switch it on
		// before playVideo starts them.
		case GalnetixNote.START_PLAY_VIDEO:
			LorsaNexManager.IS_SHOW_PLAYCONTROLLER_PANEL = true;
			next_cardItemVO = note.Body as ContentItemVO;
			if(isUpdateRecord){
				record_cardItemVO = next_cardItemVO;
				isUpdateRecord=false;
			}
			current_cardItemVO = next_cardItemVO;
			if(current_cardItemVO.isLocalVideo)
			{
				LorsaNexNetworkManager.Instance.Deactivate();
			}else{
				LorsaNexNetworkManager.Instance.Activate();
			}
			playVideo(current_cardItemVO);
			if(isUpdateRecommendList){
				ApplicationFacade.Instance.SendNotification(GalnetixNote.UPDATE_RECOMMEND_FOR_PREVIOUS_VIDEO);
				isUpdateRecommendList=false;
			}
			break;
		// Replays whatever next_cardItemVO holds, then asks the selection and recommendation lists
		// to refresh. After CURRENT_VIDEO it is null and nothing happens.
		case GalnetixNote.NEXT_VIDEO:
			if(next_cardItemVO!=null){
				current_cardItemVO = next_cardItemVO;
				playVideo(next_cardItemVO);
				ApplicationFacade.Instance.SendNotification(GalnetixNote.UPDATE_SELECTION_FOR_NEXT_VIDEO);
				ApplicationFacade.Instance.SendNotification(GalnetixNote.REFRESH_SELECTION_LIST);

				// The recommendation update is keyed on record_cardItemVO, not on the item just
				// started.
				ApplicationFacade.Instance.SendNotification(GalnetixNote.UPDATE_RECOMMEND_FOR_NEXT_VIDEO, record_cardItemVO);
				ApplicationFacade.Instance.SendNotification(GalnetixNote.REFRESH_RECOMMEND_LIST);
			}
			break;
		case GalnetixNote.CURRENT_VIDEO:
			// Replays the current item and nulls next_cardItemVO, so a following NEXT_VIDEO is
			// ignored.
			if(current_cardItemVO != null){
				next_cardItemVO=null;
				playVideo(current_cardItemVO);
			}
			break;
		case GalnetixNote.SHOW_CONTROL_PLAY:
			// Showing is gated by a manager flag; after showing, the trial-message position is
			// recomputed to fit the panel.
			if(LorsaNexManager.CAN_PLAYCONTROLLER_SHOW){
				showPanel ();
				SendNotification(GalnetixNote.UPDATE_TRYSEE_POSITION);
			}
			break;
		case GalnetixNote.HIDE_CONTROL_PLAY:
			HideAllControlPanel();
			break;
		case GalnetixNote.STOP_VIDEO_AND_GOHOME:
			// Only deactivates the network monitor and defers the actual stop and navigation to
			// OnBtnBack.
			if(isControlPanelControllable()){
				LorsaNexNetworkManager.Instance.Deactivate();
				if(OnBtnBack!=null){
					OnBtnBack();
				}
			}
			break;
		case GalnetixNote.STOP_VIDEO_IMMEDIATELY_AND_GOHOME:
			// The network monitor is deactivated here, because StopVideoImmediately does not do
			// it, before returning to the main scene.
			if(isControlPanelControllable()){
				LorsaNexNetworkManager.Instance.Deactivate();
				StopVideoImmediately();
				GalnetixScreenFadeOut.ShowMainScene();
			}
			break;
		// Live and tidbit items either replay (trailer scene), advance in the tidbit selection
		// (live playback, body defaults to false) or pause with an end-of-playback toast. Other
		// items are torn down and routed to a proxy by the active category.
		case GalnetixNote.END_PLAY_VIDEO:
			if (LorsaNexManager.CurrentPlayVideo.isLive||LorsaNexManager.CurrentPlayVideo.isTidbit){
				if(LorsaNexManager.PLAY_LIVE_TRAILER_SCENE){
					LorsaNexManager.IS_SHOW_PLAYCONTROLLER_PANEL = true;
					playVideo(LorsaNexManager.CurrentPlayVideo);
				}else if(PagePlayVideo.entryContentItemVO.liveStatus==ContentItemVO.LIVE_PLAYBACK){
					TidbitsSelectionProxy proxy = Facade.RetrieveProxy(TidbitsSelectionProxy.NAME) as TidbitsSelectionProxy;
					if(note.Body!=null){
						proxy.PlayNextCard(LorsaNexManager.CurrentPlayVideo, (bool)note.Body);
					}else{
						proxy.PlayNextCard(LorsaNexManager.CurrentPlayVideo, false);
					}
				}else{
					GalnetixToast.Show("播放已结束", 3f);
					LorsaNexManager.movieCtrl.Pause();
				}
			} else {
				if (isControlPanelControllable()) {
					// Saved before UnlockScreenView closes the lock page, so ON_FIRST_FRAME_READY
					// of the next video can relock.
					previousIsLockScreen = GalnetixScreenManager.Instance.lockView;
					UnlockScreenView ();
					LorsaNexManager.movieCtrl.Stop();
					LorsaNexManager.movieCtrl.UnLoad();
					LorsaNexManager.ChangeScreenToBlack();
					if(LorsaNexManager.LIVE_HOUSE_SCENE){
						// In the live-house scene playback only stops here; nothing advances and
						// no report is sent.
						return;
					}
					if (GalnetixDataManager.useLocalCategory) {
						SubHistoryListProxy proxy = Facade.RetrieveProxy (SubHistoryListProxy.NAME) as SubHistoryListProxy;
						// The body must be a boxed bool; without it a warning is logged and
						// nothing advances.
						if (note.Body != null) {
							proxy.PlayNextCard (LorsaNexManager.CurrentPlayVideo, (bool)note.Body);
						} else {
							Debug.LogWarning ("Have not bool data comes from endvideo");
						}
						// The local and live branches return before REPORT_VODVV. The history,
						// trial and card-list branches fall through to it.
						return;
					} else if (GalnetixDataManager.useLiveCategory) {
						// Wonderful-clips items go back to the live preview instead of advancing.
						if (currentCardItem.isWonderfulClips) {
							SendNotification (GalnetixNote.BACK_LIVE_PREVIEW_FROM_LIVE_BACK);
						} else {
							TidbitsSelectionProxy proxy = Facade.RetrieveProxy (TidbitsSelectionProxy.NAME) as TidbitsSelectionProxy;
							if (note.Body != null) {
								proxy.PlayNextCard (LorsaNexManager.CurrentPlayVideo, (bool)note.Body);
							} else {
								Debug.LogWarning ("Have not bool data comes from endvideo");
							}
						}
						return;
					} else if (GalnetixDataManager.useHistoryCategory) {
						if (GalnetixDataManager.currentHistoryContentVO != null) {
							SubHistoryListProxy proxy = Facade.RetrieveProxy (SubHistoryListProxy.NAME) as SubHistoryListProxy;
							if (note.Body != null) {
								proxy.PlayNextCard (GalnetixDataManager.currentHistoryContentVO, (bool)note.Body);
							} else {
								Debug.LogWarning ("Have not bool data comes from endvideo");
							}
						}
					} else if(!GalnetixUserManager.Instance.isVIP&&currentCardItem.data.paid==1&&!System.String.IsNullOrEmpty(currentCardItem.data.GetOrSetTryType)&&currentCardItem.data.GetOrSetTryType.Equals("time")){
						//非VIP用户且视频付费且设置过试看类型且为按时间试看，则调用试看时间到提示
						SendNotification (GalnetixNote.TRYSEE_VIDEO_END,current_cardItemVO.isMovieOrMovieLibrarySeries);
					} else {
						// Default route: advance in the card list from the current video, using
						// the bool in the body.
						CardListProxy proxy = Facade.RetrieveProxy (CardListProxy.NAME) as CardListProxy;
						if (note.Body != null) {
							proxy.PlayNextCard (LorsaNexManager.CurrentPlayVideo, (bool)note.Body);
						} else {
							Debug.LogWarning ("Have not bool data comes from endvideo");
						}
					}
					SendNotification(GalnetixNote.REPORT_VODVV);
				}
			}
			break;
		case GalnetixNote.LIVE_STATUS_OBSERVE:
			// The body is parsed as an int from its string form, so a non-numeric body throws
			// FormatException. The detail request receives the old data.liveStatus, because the
			// overwrite happens after it.
			int live_status = int.Parse(note.Body.ToString());
			if(currentCardItem!=null && currentCardItem.isLive && currentCardItem.liveStatus!=live_status ){
				LorsaNexManager.Instance.GetLiveVideoDetail(currentCardItem.data.liveStatus, currentCardItem.videoID);
				currentCardItem.data.liveStatus=live_status;
				ApplyLivePanelConf();
			}
			break;
		case GalnetixNote.LIVE_COUNT_DOWN:
			// The body must contain at least one '|'. For example, "A|00:10" sets subtitle "A" and
			// countdown "00:10".
			string datas = note.Body.ToString ();
			if(datas == null){
				return;
			}
			string[] dataList = datas.Split ('|');
			View.SetSubTitle (dataList [0]);
			View.SetCountDownTime (dataList[1]);
			break;
		case GalnetixNote.LIVE_DURATION:
			// Only live and local items take duration updates from this notification.
			if (currentCardItem != null) {
				if (currentCardItem.isLive || currentCardItem.isLocalVideo) {
					int durationTime = int.Parse (note.Body.ToString ());
					View.SetDuration ( durationTime);
				}
			}
			break;
		case GalnetixNote.INPUT_LONG_SLIDE_LEFT:
			// Seek-bar updates are stopped while a long slide adjusts the target, so playback
			// progress does not overwrite the value being edited.
			if(isControlPanelControllable() && LorsaNexManager.PLAYING && !LorsaNexManager.LIVE_HOUSE_SCENE){
				View.addSeek();
				View.StopSeekUpdate();
			}
			break;
		case GalnetixNote.INPUT_LONG_SLIDE_RIGHT:
			if(isControlPanelControllable()  && LorsaNexManager.PLAYING && !LorsaNexManager.LIVE_HOUSE_SCENE){
				View.minusSeek();
				View.StopSeekUpdate();
			}
			break;
		case GalnetixNote.INPUT_LONG_LR_CANCEL:
			// Cancelling the slide commits the adjusted position with seekTo and resumes seek-bar
			// updates.
			if(isControlPanelControllable()  && LorsaNexManager.PLAYING && !LorsaNexManager.LIVE_HOUSE_SCENE){
				View.seekTo();
				View.StartSeekUpdate();
			}
			break;
		case GalnetixNote.APPLICATION_PAUSE:
			// Pauses only when the panel is controllable, a video is playing and the scene is not
			// the live house.
			if(isControlPanelControllable()  && LorsaNexManager.PLAYING && !LorsaNexManager.LIVE_HOUSE_SCENE) 
				View.PauseOutside();
			break;
		case GalnetixNote.RELOAD_VIDEO:
			Debug.Log("dev========收到YoukuNote.RELOAD_VIDEO的通知");
			// reload=true makes StartPlayVideo keep the current scene and panel layout for online
			// items. Unlike START_PLAY_VIDEO, this does not touch the network monitor or
			// record_cardItemVO.
			next_cardItemVO = note.Body as ContentItemVO;
			current_cardItemVO = next_cardItemVO;
			StartPlayVideo(current_cardItemVO, true);
			break;
		case GalnetixNote.SHOW_CONTROL_PANEL_WHEN_LOCAL_TYPE_HIDE:
			View.ShowPlayPanel ();
			break;
		case GalnetixNote.HIDE_CONTROL_PANEL_WHEN_LOCAL_TYPE_SHOW:
			View.HidePlayPanel ();
			break;
		case GalnetixNote.USER_VIP_IDENTIFY:
			if(currentCardItem!=null){
				if(WelriRexPage.IsTopPage<PagePlayVideo>()){
					// Re-sends RELOAD_VIDEO with the current item, so playback restarts under the
					// new VIP state. This is done only while the play page is on top.
					SendNotification(GalnetixNote.RELOAD_VIDEO, currentCardItem);
				}
			}
			break;
		case GalnetixNote.LOGIN_VIEW_CLOSE:
			if(WelriRexPage.IsTopPage<PagePlayVideo>()){
				// Resumes playback when the login view closes over the play page.
				PlayVideo();
			}
			break;
		case GalnetixNote.CHECK_UPS_INFO:
			Debug.Log("dev=========CHECK_UPS_INFO收到更新model的通知");
			// The body is cast with as and must be a UVideoInfo. An error shows the server's note,
			// or a default message when it is empty, but does not stop the trial update below.
			Galnetix.VRPro.Ups.UVideoInfo uVideoInfo=note.Body as Galnetix.VRPro.Ups.UVideoInfo;
			if(uVideoInfo.error!=null){
				string errorTip=uVideoInfo.error.note;
				if(System.String.IsNullOrEmpty(errorTip)){
					errorTip="视频播放失败，请稍后再试";
				}
				GalnetixToast.Show(errorTip, 2f);	
			}
			if(!uVideoInfo.user.vip&&uVideoInfo.trial!=null){
				//非VIP用户且视频返回试看信息时则设置视频的试看类型、试看集数、试看时间
				if(!System.String.IsNullOrEmpty(currentCardItem.data.GetOrSetTryType)){
					if(!currentCardItem.data.GetOrSetTryType.Equals(uVideoInfo.trial.type)){
						currentCardItem.data.GetOrSetTryType=uVideoInfo.trial.type;
						Debug.Log("dev=========设置currentCardItem.data.tryType="+currentCardItem.data.GetOrSetTryType);
					}
				}else if(!String.IsNullOrEmpty(uVideoInfo.trial.type)){
					currentCardItem.data.GetOrSetTryType=uVideoInfo.trial.type;
					Debug.Log("dev==currentCardItem.data.tryType在设置前为空=======设置currentCardItem.data.tryType="+currentCardItem.data.GetOrSetTryType);
				}

				// episodes and time arrive as strings and are parsed with int.Parse. For example,
				// time "180" sets GetOrSetTrySeconds to 180, which Seek then uses as the seek
				// limit.
				if(currentCardItem.data.GetOrSetTryEpisodes!=int.Parse(uVideoInfo.trial.episodes)){
					currentCardItem.data.GetOrSetTryEpisodes=int.Parse(uVideoInfo.trial.episodes);
					Debug.Log("dev=========设置currentCardItem.data.tryEpisodes="+currentCardItem.data.GetOrSetTryEpisodes);
				}

				
				if(currentCardItem.data.GetOrSetTrySeconds!=int.Parse(uVideoInfo.trial.time)){
					currentCardItem.data.GetOrSetTrySeconds=int.Parse(uVideoInfo.trial.time);
					Debug.Log("dev=========设置currentCardItem.data.trySeconds="+currentCardItem.data.GetOrSetTrySeconds);
				}
			}

			break;

		case GalnetixNote.ON_FIRST_FRAME_READY:
			// Restores the lock screen that was active when the previous video ended.
			if(previousIsLockScreen){
				LockScreenView();
			}
			break;
			
		default:
			Debug.LogError("GazeControlPlayPanelMediator.HandleNotification no case "+note.Name);
			break;
		}		
	}
	#endregion
	
	#region api
	/// <summary>
	/// Sets the report enter time before the start, then resets the play/pause buttons. The live
	/// detail timer runs only for live items that are not playbacks.
	/// </summary>
	private void playVideo(ContentItemVO cardItemVO){
		GalnetixReportManager.SetEnterTime();
		StartPlayVideo (cardItemVO,false);
		View.ResetPlayAndPausePanelState();
		if (cardItemVO.isLive && cardItemVO.liveStatus != ContentItemVO.LIVE_PLAYBACK) {
			LorsaNexManager.Instance.startLiveDetailTime ();
		}
	}
	/// <summary>
	/// Shows the movie part of the panel only when the entry item is not live and either the
	/// current item is a movie or series outside the local category, or the trailer scene is
	/// active. For example, a movie in a normal category gives true.
	/// </summary>
	private void showPanel(){
		bool moviePanelVisible=false;
		ContentItemVO entryVO= PagePlayVideo.entryContentItemVO;
			
		if(entryVO!=null && entryVO.isLive){
			moviePanelVisible=false;
		}else{
			ContentItemVO item=LorsaNexManager.CurrentPlayVideo;
			if(item!=null){
				moviePanelVisible=(!GalnetixDataManager.useLocalCategory&&item.isMovieOrMovieLibrarySeries) || LorsaNexManager.PLAY_LIVE_TRAILER_SCENE;
			}
		}

		View.ShowView(moviePanelVisible);
	}
	
	private void HideAllControlPanel(){
		View.HideView();
	}
	
	/// <summary>
	/// Central start path. It hides any trial message, sets CurrentPlayVideo, stops and unloads a
	/// playing movie, and asks the manager to play. It then chooses scene and panel layout, records
	/// currentCardItem, and applies one panel configuration.
	/// </summary>
	public void StartPlayVideo(ContentItemVO cardItem, bool reload=false){
		ApplicationFacade.Instance.SendNotification (GalnetixNote.HIDE_TRYSEE_MESS);
		LorsaNexManager.CurrentPlayVideo=cardItem;
		View.SetSeekBarBackGroundImage();
		
		// Stops and unloads the old movie to a black screen before the new one loads.
		if(LorsaNexManager.PLAYING){
			LorsaNexManager.movieCtrl.Stop();
			LorsaNexManager.movieCtrl.UnLoad();
			LorsaNexManager.ChangeScreenToBlack();
		}
		
		LorsaNexManager.Instance.PlayVideo(cardItem,reload);
		if(cardItem.isLocalVideo){
			// Local items with rotateType 0 and isParanoma 3 use the movie scene with a recenter
			// check. Every other local item uses the 360 scene.
			if(cardItem.rotateType==0 && cardItem.isParanoma==3){
				SingletonMono<GalnetixSceneManager>.Instance.ShowMovieScene();
				View.setPanelState(true,true);
				if(GalnetixLocalVideosManager.Instance.NeedRecenter(cardItem.data.transcodingType)){
					View.LocalVideoRecenter();
				}
			}else{
				SingletonMono<GalnetixSceneManager>.Instance.ShowVideo360Scene();
				View.setPanelState(false,true);
			}
			//显示全景下，本地视频播放转换下拉菜单
			View.ShowLocalView(cardItem.data.rotateType,cardItem.data.dimensionType,cardItem.data.transcodingType);
			// Remembers the transcoding type last used for local playback in the local videos
			// manager.
			GalnetixLocalVideosManager.Instance.LastTranscoding=cardItem.data.transcodingType;
		}else{
			// On reload the scene and panel state already match the item, so they are left
			// unchanged.
			if(!reload){
				if(cardItem.isMovieOrMovieLibrarySeries){
					SingletonMono<GalnetixSceneManager>.Instance.ShowMovieScene();

						} else if (cardItem.isLive)
						{
								SingletonMono<GalnetixSceneManager>.Instance.ShowVideo360Scene();
						}else{
						//显示一般全景视频，加载360背景
								SingletonMono<GalnetixSceneManager>.Instance.ShowVideo360Scene();
						}
				bool displayMovie=cardItem.isMovieOrMovieLibrarySeries;
				// A live entry item keeps the movie panel hidden even when the played item is a
				// movie.
				if(PagePlayVideo.entryContentItemVO!=null && PagePlayVideo.entryContentItemVO.isLive){
					displayMovie=false;
				}
				View.setPanelState(displayMovie,false);
			}
		}
		// Must be set before the Apply*PanelConf calls below, because they all read
		// currentCardItem.
		currentCardItem = cardItem;
		View.RestoreDefaultConf (cardItem.isTidbit || cardItem.data.liveStatus==ContentItemVO.LIVE_PLAYBACK);
		// Checked in priority order: live, local, tidbit, wonderful clips, movie, then default. An
		// item with several flags gets the first match.
		if (cardItem.isLive) {
			ApplyLivePanelConf ();
		}else if(cardItem.isLocalVideo){
			ApplyLocalPanelConf ();
		}else if(cardItem.isTidbit){
			ApplyTidbitPanelConf();
		}else if(cardItem.isWonderfulClips){
			ApplyPreviewWonderfulClipsPanelConf();
		}else if(cardItem.isMovieOrMovieLibrarySeries){
			ApplyMoviePanelConf ();
		}else{
			ApplyDefaultPanelConf ();
		}
	}
	
	/// <summary>
	/// Lays out the panel by live status. Not ready shows a running seek bar. Playing hides it and
	/// shows the online count and start time. Formatting shows the ended subtitle. Any other
	/// status, such as playback, uses the seek bar.
	/// </summary>
	private void ApplyLivePanelConf(){
		View.SetTitleAndDuration (currentCardItem.videoTitle, (int)currentCardItem.duration);
		View.hideLivePlaying ();
		View.hideNextBtn ();
		if (currentCardItem.liveStatus == ContentItemVO.LIVE_NOT_READY) {
			View.StartSeekUpdate();
		}else if(currentCardItem.liveStatus == ContentItemVO.LIVE_PLAYING){
			View.hideSeekBar();
			View.hideCenterView(currentCardItem.isLive, currentCardItem.liveStatus);
			View.setLiveCount(currentCardItem.data.onlineCount);
			View.showLivePlaying (currentCardItem.data.beginTime);
		}else if(currentCardItem.liveStatus == ContentItemVO.LIVE_FORMATING){
			View.hideSeekBar();
			View.showLiveCenterView(currentCardItem.isLive,currentCardItem.liveStatus);
			View.SetSubTitle("直播已结束");
		}else{
			View.hideCenterView (currentCardItem.isLive, currentCardItem.liveStatus);
			View.StartSeekUpdate();
		}
	}
	
	private void ApplyTidbitPanelConf(){
		View.SetTitleAndDuration (currentCardItem.videoTitle, (int)currentCardItem.duration);
		View.StartSeekUpdate();
	}
	
	private void ApplyPreviewWonderfulClipsPanelConf(){
		View.SetTitleAndDuration (currentCardItem.videoTitle, (int)currentCardItem.duration);
		View.hideNextBtn ();
		View.StartSeekUpdate ();
	}
	
	/// <summary>
	/// Local items get the rotate-type button and a subtitle showing only the duration.
	/// </summary>
	public void ApplyLocalPanelConf(){
		View.ShowBtnRotateType();
		View.SetTitleAndDuration (currentCardItem.videoTitle, (int)currentCardItem.duration);
		View.SetSubTitle(CommonUtils.getVideoDuration(currentCardItem.duration));
		View.StartSeekUpdate();
	}
	
	/// <summary>
	/// Same as the default layout, but the UI is first unlocked from the camera.
	/// </summary>
	public void ApplyMoviePanelConf(){
		View.UnlockUIWithCamera();
		ApplyDefaultPanelConf ();
	}
	
	public void ApplyDefaultPanelConf(){
		View.SetTitleAndDuration (currentCardItem.videoTitle, (int)currentCardItem.duration);
		// The subtitle joins play count, time since publishing and duration, separated by " | ".
		View.SetSubTitle(string.Format ("播放{0} | {1} | {2}",
		                                      CommonUtils.getCountFormat (currentCardItem.playCount),
		                                      CommonUtils.transformTimeAgo (currentCardItem.data.published),
		                                      CommonUtils.getVideoDuration (currentCardItem.duration)));
		View.StartSeekUpdate();
	}
	
	public void VolumeChange(float seekPercent){
		GalnetixAudioManager.Instance.setVolume(seekPercent);
	}
	
	/// <summary>
	/// When nothing is playing, this starts the current video and drops the seek. For paid items
	/// watched by non-VIP users, only a time-type trial can seek. Targets within the trial seconds,
	/// or any target when trial seconds are 0, go through. Larger ones pause and show the trial
	/// message; for example 0.5 × 600 = 300 s exceeds a 180 s trial.
	/// </summary>
	public void Seek(float seekPercent, int duration){
		if(!LorsaNexManager.PLAYING){
			LorsaNexManager.Instance.playCurrentVideo();
			return;
		}
		
		if(currentCardItem.data.paid==1&&!GalnetixUserManager.Instance.isVIP){
			if(!String.IsNullOrEmpty(currentCardItem.data.GetOrSetTryType)&&currentCardItem.data.GetOrSetTryType.Equals("time")){//非VIP用户且视频付费且设置过试看类型且为按时间试看，则判断是否可以试看
				if(seekPercent*duration>currentCardItem.data.GetOrSetTrySeconds){
					if(currentCardItem.data.GetOrSetTrySeconds==0){
						seektoaction(seekPercent,duration);
					}else{
						View.BtnClickPause();
						SendNotification (GalnetixNote.TRYSEE_VIDEO_MESS,currentCardItem.isMovieOrMovieLibrarySeries);
					}
				}else{
					seektoaction(seekPercent,duration);
				}
			}
		}else{
			seektoaction(seekPercent,duration);
		}
	}

	/// <summary>
	/// Converts the fraction to milliseconds and truncates: 0.25 × 400 s gives SeekTo(100000).
	/// </summary>
	private void seektoaction(float seekPercent, int duration){
		LorsaNexManager.movieCtrl.SeekTo((int)(seekPercent*duration*1000));
		GalnetixReportManager.ReportkoovrGazeMovie ("seek");
	}
	
	public void PlayVideo(){
		// Before any movie is loaded, play goes through the manager; otherwise the movie
		// controller resumes.
		if(!LorsaNexManager.PLAYING){
			LorsaNexManager.Instance.playCurrentVideo();
		}else{
			LorsaNexManager.movieCtrl.Play();
		}
	}
	
	public void PauseVideo(){
		// Saves the local playback position before pausing.
		LorsaNexManager.Instance.SaveLocalVideoSeekPostion();
		LorsaNexManager.movieCtrl.Pause();
	}
	
	/// <summary>
	/// Full teardown. It resets the record and recommendation flags and the lock memory, sends
	/// reports, stops and unloads the movie, shuts down network and screen, stops live timers,
	/// hides panels and leaves the theater. CurrentPlayVideo is cleared last.
	/// </summary>
	public void StopVideo(){
		LorsaNexManager.Instance.SaveLocalVideoSeekPostion();
		isUpdateRecord = true;
		isUpdateRecommendList = false;
		
		previousIsLockScreen=false;
		if(LorsaNexManager.PLAYING){
			// Play-log reporting only happens if a video was actually playing.
			GalnetixReportManager.ReportProPlayLog (null,null);
		}
		if(NativeBridge.EnterFromPlay){
			NativeBridge.EnterFromPlay = false;
			GalnetixReportManager.ReportBackToHome();
		}
		if(currentCardItem!=null && !currentCardItem.isLocalVideo){
				GalnetixReportManager.ReportPlayHistory(null);
				GalnetixReportManager.ReportPlayHistoryOldVersion();
		}

		LorsaNexManager.movieCtrl.Stop();
		LorsaNexManager.movieCtrl.UnLoad();
		LorsaNexManager.ChangeScreenToBlack();
		LorsaNexNetworkManager.Instance.HideNetworkPanel();
		LorsaNexNetworkManager.Instance.Deactivate();
		LorsaNexManager.HideScreen();
		
		if(currentCardItem!=null && currentCardItem.isLive){
			LorsaNexManager.Instance.stopLiveDetailTime();
			LorsaNexManager.Instance.GetLiveStatus();
		}
		
		ApplicationFacade.Instance.SendNotification (GalnetixNote.HIDE_CONTROL_PLAY);
		ApplicationFacade.Instance.SendNotification (GalnetixNote.HIDE_RESUMEPLAY_PANEL);
		View.StopSeekUpdate ();
		View.hideLivePlaying ();
		LoadingView.Hidden();
		
		TheaterStateCtrlManager.QuitTheater();

		SingletonMono<GalnetixSceneManager>.Instance.HideLivesPanorama3DBackground ();

		LorsaNexManager.CurrentPlayVideo = null;
		
	}
	
	/// <summary>
	/// Shorter teardown that then opens the panorama tab page. It leaves the flags and the network
	/// monitor alone. currentCardItem must be non-null because it is read without a check.
	/// </summary>
	public void StopVideoImmediately(){
		LorsaNexManager.Instance.SaveLocalVideoSeekPostion();
		Debug.Log("==================StopVideoImmediately》》》》》》》》》》》》》》");
		//退出
		GalnetixReportManager.ReportProPlayLog (null,null);
		if(!currentCardItem.isLocalVideo){
			GalnetixReportManager.ReportPlayHistory(null);
			GalnetixReportManager.ReportPlayHistoryOldVersion();
		}

		LorsaNexManager.movieCtrl.Stop();
		LorsaNexManager.movieCtrl.UnLoad();
		LorsaNexManager.ChangeScreenToBlack();
		LorsaNexManager.HideScreen();
		
		if(currentCardItem!=null && currentCardItem.isLive){
			LorsaNexManager.Instance.stopLiveDetailTime();
			LorsaNexManager.Instance.GetLiveStatus();
		}
		SendNotification (GalnetixNote.HIDE_CONTROL_PLAY);
		View.StopSeekUpdate ();
		View.hideLivePlaying ();
		LoadingView.Hidden ();

		WelriRexPage.ShowPage<PageTabPano360>();
		LorsaNexManager.CurrentPlayVideo = null;
	}
	
	/// <summary>
	/// Moves the active category index back by one and reports the current play, then stops the
	/// movie. It then asks the proxy for the active category to play the previous card. The
	/// fallback branch arms both flags and steps back from record_cardItemVO.
	/// </summary>
	public void LastVideo(){
		LorsaNexManager.Instance.SaveLocalVideoSeekPostion();
		GalnetixDataManager.currentActiveCategory.firstIndex--;
		GalnetixReportManager.ReportProPlayLog (null,null);
		if(!currentCardItem.isLocalVideo){
			GalnetixReportManager.ReportPlayHistory(null);
			GalnetixReportManager.ReportPlayHistoryOldVersion();
		}
		
		LorsaNexManager.movieCtrl.Stop();
		LorsaNexManager.movieCtrl.UnLoad();
		LorsaNexManager.ChangeScreenToBlack();
		
		if(GalnetixDataManager.useLocalCategory){
			SubHistoryListProxy proxy = Facade.RetrieveProxy (SubHistoryListProxy.NAME) as SubHistoryListProxy;
			proxy.PlayPreviousCard(LorsaNexManager.CurrentPlayVideo);
		}else if(GalnetixDataManager.useMovieLibraryCategory){
			MovieLibraryProxy proxy = Facade.RetrieveProxy (MovieLibraryProxy.NAME) as MovieLibraryProxy;
			proxy.PlayPreviousCard(LorsaNexManager.CurrentPlayVideo);
		}else if(GalnetixDataManager.useAlbumCategory && GalnetixDataManager.currentAlbum.categoryInfo.isSeries){
			CardListProxy proxy = Facade.RetrieveProxy (CardListProxy.NAME) as CardListProxy;
			proxy.PlayPreviousCard(LorsaNexManager.CurrentPlayVideo);
		}else if(GalnetixDataManager.useLiveCategory){
			TidbitsSelectionProxy proxy = Facade.RetrieveProxy (TidbitsSelectionProxy.NAME) as TidbitsSelectionProxy;
			proxy.PlayLastCard(LorsaNexManager.CurrentPlayVideo);
		}else if(GalnetixDataManager.useHistoryCategory){
			if(GalnetixDataManager.currentHistoryContentVO!=null){
				SubHistoryListProxy proxy = Facade.RetrieveProxy (SubHistoryListProxy.NAME) as SubHistoryListProxy;
				proxy.PlayPreviousCard(GalnetixDataManager.currentHistoryContentVO);
			}
		}else{
			isUpdateRecord = true;
			isUpdateRecommendList = true;
				CardListProxy proxy = Facade.RetrieveProxy (CardListProxy.NAME) as CardListProxy;
				proxy.PlayPreviousCard(record_cardItemVO);
		}

		// Sent after routing in every branch, including a history category with no current entry.
		ApplicationFacade.Instance.SendNotification (GalnetixNote.UPDATE_SELECTION_FOR_PREVIOUS_VIDEO);
		ApplicationFacade.Instance.SendNotification (GalnetixNote.HIDE_TRYSEE_MESS);
		
		SendNotification(GalnetixNote.REPORT_VODVV);
		SingletonMono<GalnetixSceneManager>.Instance.HideLivesPanorama3DBackground ();		
	}
	
	/// <summary>
	/// Mirror of LastVideo. The tidbit selection is also chosen when the current video is live or a
	/// tidbit, even outside the live category.
	/// </summary>
	public void NextVideo(){
		LorsaNexManager.Instance.SaveLocalVideoSeekPostion();
		GalnetixDataManager.currentActiveCategory.firstIndex++;
		GalnetixReportManager.ReportProPlayLog (null,null);
		if(!currentCardItem.isLocalVideo){
			GalnetixReportManager.ReportPlayHistory(null);
			GalnetixReportManager.ReportPlayHistoryOldVersion();
		}
		
		LorsaNexManager.movieCtrl.Stop();
		LorsaNexManager.movieCtrl.UnLoad();
		LorsaNexManager.ChangeScreenToBlack();
		if(GalnetixDataManager.useLocalCategory){
			SubHistoryListProxy proxy = Facade.RetrieveProxy (SubHistoryListProxy.NAME) as SubHistoryListProxy;
			proxy.PlayNextCard(LorsaNexManager.CurrentPlayVideo,false);
		}else if(GalnetixDataManager.useMovieLibraryCategory){
			MovieLibraryProxy proxy = Facade.RetrieveProxy (MovieLibraryProxy.NAME) as MovieLibraryProxy;
			proxy.PlayNextCard(LorsaNexManager.CurrentPlayVideo);
		}else if(GalnetixDataManager.useAlbumCategory && GalnetixDataManager.currentAlbum.categoryInfo.isSeries){
			CardListProxy proxy = Facade.RetrieveProxy (CardListProxy.NAME) as CardListProxy;
			proxy.PlayNextCard(LorsaNexManager.CurrentPlayVideo,false);
		}else if(GalnetixDataManager.useLiveCategory || GalnetixDataManager.currentVideo.isLive || GalnetixDataManager.currentVideo.isTidbit){
			TidbitsSelectionProxy proxy = Facade.RetrieveProxy (TidbitsSelectionProxy.NAME) as TidbitsSelectionProxy;
			proxy.PlayNextCard(LorsaNexManager.CurrentPlayVideo,false);
		}else if(GalnetixDataManager.useHistoryCategory){
			if(GalnetixDataManager.currentHistoryContentVO!=null){
				SubHistoryListProxy proxy = Facade.RetrieveProxy (SubHistoryListProxy.NAME) as SubHistoryListProxy;
				proxy.PlayNextCard(GalnetixDataManager.currentHistoryContentVO,false);
			}
		}else{
			isUpdateRecord = true;
			isUpdateRecommendList = true;
				CardListProxy proxy = Facade.RetrieveProxy (CardListProxy.NAME) as CardListProxy;
				proxy.PlayNextCard(record_cardItemVO,false);
		}

		ApplicationFacade.Instance.SendNotification (GalnetixNote.UPDATE_SELECTION_FOR_NEXT_VIDEO);
		ApplicationFacade.Instance.SendNotification (GalnetixNote.HIDE_TRYSEE_MESS);
		
		SendNotification(GalnetixNote.REPORT_VODVV);
		SingletonMono<GalnetixSceneManager>.Instance.HideLivesPanorama3DBackground ();		
	}
	
	/// <summary>
	/// Thin pass-throughs that let other code change the view's camera lock and reticle without
	/// holding the view.
	/// </summary>
	public void LockUIWithCamera(){
		View.LockUIWithCamera();
	}
	
	public void UnlockUIWithCamera(){
		View.UnlockUIWithCamera();
	}
	
	public void HideReticle(){
		View.HideReticle ();
	}
	#endregion
	
}
}
