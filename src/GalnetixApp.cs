/*
 * Boots the app as a Unity component and routes headset input. Awake fades in from black,
 * subscribes this object's handlers to the input manager's events and instantiates the screen
 * prefabs from Resources. Start sets the frame rate, starts the PureMVC facade, records the start
 * time, begins login and the background-music download, and only then sets the static inited flag.
 * The input handlers pass each gesture on to the WelriRexPage page system, to facade
 * notifications, or to both. The static members let other code read the start time and whether
 * startup has finished without a reference to this component.
 */
using UnityEngine;
using System;
using LitJson;
using LorsaNex;

using YTapping;
using VRStandardAssets.Utils;
using HVR.Log;
using VRShow;

using WelriRex;
using PureMVC.Interfaces;

public class GalnetixApp : MonoBehaviour {
	
	/// <summary>
	/// Becomes true only as the last step of Start, so readers of inited see false until facade
	/// startup, login and the music request have all been issued.
	/// </summary>
	private static bool _inited = false ;
	/// <summary>
	/// Seconds since the Unix epoch, stored by currentUnixTime during Start; it stays 0 if
	/// getAppStartTime is called before Start runs.
	/// </summary>
	private static long appStartTime;

	public GalnetixApp()
	{
	}
	public static bool inited{
		get{return _inited;}
	}		

	void Awake () {
		LogPro.d("sys", "logPro work!!!");

		GalnetixScreenFadeOut.FadeInFromBlack();

		GalnetixInputManager inputManager = GalnetixInputManager.Instance;
		LorsaNexNetworkManager pNetworkManager = LorsaNexNetworkManager.Instance;
		
		// Handlers are attached in Awake, before any Start runs, so input raised early in the
		// first frame already reaches this object.
		inputManager.OnBack += OnBack;
		inputManager.OnSingleTapAndNothingClick += OnSingleTapAndNothingClick;
		inputManager.OnDoubleTapAndNothingClick += OnDoubleTapAndNothingClick;

		inputManager.OnLeft += OnSlideLeft;
		inputManager.OnRight += OnSlideRight;
		inputManager.OnUp += OnSlideUp;
		inputManager.OnDown += OnSlideDown;

		inputManager.OnLongLeft +=OnLongSlideLeft;
		inputManager.OnLongRight += OnLongSlideRight;
		inputManager.OnLongUp += OnLongSlideUp;
		inputManager.OnLongDown += OnLongSlideDown;
		inputManager.OnLRCancel += OnLongLRSlideCancel;
		inputManager.OnUDCancel += OnLongUDSlideCancel;
		inputManager.OnLongReady += OnLongSlideReady;
		inputManager.OnReCenter  += OnReCenter;
		inputManager.OnSwipingUp += OnSlidingUp;
		
		inputManager.OnSwipingDown += OnSlidingDown;

		inputManager.OnSwipingLeft += OnSlidingLeft;

		inputManager.OnSwipingRight += OnSlidingRight;

		GameObject screens = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Screens/Screens")) ;
		// The live preview screen is created only when the platform config asks for video playback
		// on card hover; the base Screens prefab is always created.
		if(PlatformManager.instance.Config().NeedFeatureCardHoverVideoPlay()){
			GameObject screens_livehoue_preview = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Screens/LivePreviewScreen")) ;
		}



		// These locals only read the Instance properties; nothing else is done with them here.
		SliderHoverManager sliderManager = SliderHoverManager.Instance;
		PanelHoverManager panelManager = PanelHoverManager.Instance;
		
	    GalnetixSceneManager galnetixSceneMgr = GalnetixSceneManager.Instance;
		YKeyManager yKeyManager = YKeyManager.Instance;
	}


	void Start() {

		PlatformManager.instance.PauseApplication (false);
		
		Application.targetFrameRate = 30;
		// The stored value 2 is read back in startPullBGMResource.
		PlayerPrefs.SetInt ("SwitchActive", 2);
		ApplicationFacade Facade = ApplicationFacade.Instance as ApplicationFacade;

		gameObject.AddComponent<UmengReport>();
		gameObject.AddComponent<UtAnalysticReport>();
		
		// Startup is called once, after the report components are attached and before login and
		// the music request.
		Facade.Startup ();


		currentUnixTime();

		GalnetixUserManager.Instance.InitLogin();//youku登录

		// When the network manager reports no connectivity, a network warning toast is shown; the
		// second argument is 5.
		if (SingletonMono<GalnetixNetworkManager>.Instance.isNotReachable) {
			GalnetixToast.Show("当前无网络，请检查网络设置。", 5);
		}

		startPullBGMResource();

		_inited = true;
	}


	/// <summary>
	/// On success the server reply is decrypted, mapped to BGMResult, saved under "BGMURL", and the
	/// file downloader is started; a null result stores nothing, and the error callback ignores
	/// failures.
	/// </summary>
	void startPullBGMResource(){
		int swtchint = PlayerPrefs.GetInt("SwitchActive");
		HttpAPIManager.PullBGMResource(delegate(string msg){
			string decryptJson = HttpAPIManager.DesDecryptFromServer(msg);
			BGMResult res = (BGMResult)JsonMapper.ToObject<BGMResult>(decryptJson);
			if(res.result !=null){
				PlayerPrefs.SetString("BGMURL",res.result);
				DownloadFileManager.Instance.Start();
			}
		},delegate(string errorMsg){});
	}

	void currentUnixTime(){
		// TimeZone.ToLocalTime treats this unspecified-kind date as UTC, so in a UTC+8 zone the
		// epoch becomes 08:00 local, and subtracting it from local now gives seconds since the UTC
		// epoch.
		DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970,1,1));//当地时区
		// Convert.ToInt64 rounds the fractional seconds to the nearest whole number.
		appStartTime = Convert.ToInt64((DateTime.Now-startTime).TotalSeconds);
		setAppStarTime(appStartTime);
	}
	public static long getAppStartTime(){
		return appStartTime;
	}
	void setAppStarTime(long _appStartTime){
		appStartTime = _appStartTime;
	}
	//输入回调方法
	void OnSlideRight()
	{
		// Discrete slides go to both the page system and the facade; the ongoing Sliding handlers
		// below send only a facade notification.
		WelriRexPage.TriggerOnInputEvent(WelriRexPage.InputEvent.SlideRight);
		((ApplicationFacade)ApplicationFacade.Instance).SendNotification(GalnetixNote.INPUT_SLIDE_RIGHT);
    }
	void OnSlideLeft()
	{
		WelriRexPage.TriggerOnInputEvent(WelriRexPage.InputEvent.SlideLeft);
		((ApplicationFacade)ApplicationFacade.Instance).SendNotification(GalnetixNote.INPUT_SLIDE_LEFT);
	}

	void OnSlideUp()
	{
		WelriRexPage.TriggerOnInputEvent(WelriRexPage.InputEvent.SlideUp);
		((ApplicationFacade)ApplicationFacade.Instance).SendNotification(GalnetixNote.INPUT_SLIDE_UP);
	}
	void OnSlideDown()
	{
		WelriRexPage.TriggerOnInputEvent(WelriRexPage.InputEvent.SlideDown);
		((ApplicationFacade)ApplicationFacade.Instance).SendNotification(GalnetixNote.INPUT_SLIDE_DOWN);
	}
	void OnSlidingUp(){
		((ApplicationFacade)ApplicationFacade.Instance).SendNotification(GalnetixNote.INPUT_SLIDING_UP);
	}
	void OnSlidingDown(){
		((ApplicationFacade)ApplicationFacade.Instance).SendNotification(GalnetixNote.INPUT_SLIDING_DOWN);
	}
	void OnSlidingLeft(){
		((ApplicationFacade)ApplicationFacade.Instance).SendNotification(GalnetixNote.INPUT_SLIDING_LEFT);
	}
	void OnSlidingRight(){
		((ApplicationFacade)ApplicationFacade.Instance).SendNotification(GalnetixNote.INPUT_SLIDING_RIGHT);
	}
	/// <summary>
	/// The long-slide, cancel and ready events are subscribed, but their handlers have empty
	/// bodies.
	/// </summary>
	void OnLongSlideUp(VRStandardAssets.Utils.VRInput.SLIDESTATE slidState)
	{
	}
	void OnLongSlideDown(VRStandardAssets.Utils.VRInput.SLIDESTATE slidState)
	{
	}
	void OnLongSlideLeft(VRStandardAssets.Utils.VRInput.SLIDESTATE slidState)
	{
	}
	void OnLongSlideRight(VRStandardAssets.Utils.VRInput.SLIDESTATE slidState)
	{
	}
	void OnLongLRSlideCancel()
	{
	}
	
	void OnLongUDSlideCancel()
	{
	}
	void OnLongSlideReady()
	{
	}

	void OnApplicationPause(bool pauseStatus) {
		
		// PauseApplication is called for both pause and resume; the branch then resets XZ and
		// restores focus on resume, or saves awake info on pause.
		SingletonMono<DebugPanel>.Instance.log("OnApplicationPause: " + pauseStatus);
		PlatformManager.instance.PauseApplication(pauseStatus);
		if(!pauseStatus){
			PlatformManager.instance.ResetXZ();			
			PlatformManager.instance.OnApplicationBecomeFocus();
		}else{
			PlatformManager.instance.SaveAwakeInfo();
		}
	}	
	
	void OnBack()
	{
		// The platform layer gets the back event first; a true result means it consumed the event.
		if(PlatformManager.instance.DealBackEvent()){
			return;
		}
		// Back on one of the three root tab pages quits the app; on any other page it is sent as a
		// notification and then to the page stack.
		if (WelriRexPage.IsTopPage<PageTabPano360>() || WelriRexPage.IsTopPage<PageTabCinema>() || WelriRexPage.IsTopPage<PageTabLive>())
		{
			Debug.Log("=====onback should quit app");
			PlatformManager.instance.QuitApp();
		}
		else
		{
			ApplicationFacade.Instance.SendNotification(GalnetixNote.INPUT_BACK);
			WelriRexPage.TriggerOnInputBack();
		}
	}

	void OnDoubleTapAndNothingClick()
	{
		WelriRexPage.TriggerOnInputEvent(WelriRexPage.InputEvent.DoubleTapAndNothingClick);
	}
	
	void OnSingleTapAndNothingClick()
	{
		WelriRexPage.TriggerOnInputEvent(WelriRexPage.InputEvent.SingleTapAndNothingClick);
		// Playback controls appear only in the play or trailer scene, and not while the live-ready
		// or network scene is showing.
		if(LorsaNexManager.PLAY_SCENE || LorsaNexManager.PLAY_LIVE_TRAILER_SCENE){
			if(!LorsaNexManager.PLAY_LIVE_READY_SCENE && !LorsaNexNetworkManager.NETWORK_SCENE){
					((ApplicationFacade)ApplicationFacade.Instance).SendNotification(GalnetixNote.SHOW_CONTROL_PLAY);
			}
		}
		
	}
	
	void OnReCenter()
	{
		PlatformManager.instance.Recenter();
		
	}

	void Update(){
	}

	/// <summary>
	/// Public static flag for other code; this class never reads it.
	/// </summary>
	public static bool fromThirdPartVideoOnly = false;
}
