/*
 * A Unity MonoBehaviour that drives a gaze-controlled VR video control panel. Awake finds child
 * objects by fixed hierarchy paths and wires VRInteractiveItem gaze and click events to handlers.
 * Most handlers raise the public Action delegates (OnPlayVideo, OnSeek, OnVolume and so on) for an
 * outside owner, or send string notifications through ApplicationFacade and report events through
 * GalnetixReportManager. Seeking is shared state: seekPercent is written by slider hover or by the
 * ten-second step methods, and read by SeekClick and seekTo. An auto-hide timer named "HideView"
 * is started by gaze over the background collider and cancelled by gaze leaving it or hovering a
 * slider. Live mode sets isShowCenterView, which changes how the play and pause buttons are
 * restored.
 */
using System;
using System.Collections.Generic;
using LorsaNex;
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using PureMVC.Interfaces;

namespace WelriRex
{
		public class VideoControlPlayPanel : MonoBehaviour {
				/// <summary>
				/// Read fresh from LorsaNexManager.CurrentPlayVideo on every access, so it always
				/// reflects the video currently set there, including null.
				/// </summary>
				private ContentItemVO contentItemvo {
						get {
								return LorsaNexManager.CurrentPlayVideo;
						}
				}

				public VRStandardAssets.Utils.VRInteractiveItem btnPlay;
				public VRStandardAssets.Utils.VRInteractiveItem btnPause;
				public VRStandardAssets.Utils.VRInteractiveItem btnLast;
				public VRStandardAssets.Utils.VRInteractiveItem btnNext;
				public VRStandardAssets.Utils.VRInteractiveItem seekBarItem;
				public VRStandardAssets.Utils.VRInteractiveItem volumeBarItem;
				public VRStandardAssets.Utils.VRInteractiveItem btnExit;
				public VRStandardAssets.Utils.VRInteractiveItem btnRecenter;
				public VRStandardAssets.Utils.VRInteractiveItem btnLockView;
				public VRStandardAssets.Utils.VRInteractiveItem vrCollider;
				/// <summary>
				/// btnReload and btnContinue are private and found only in Awake under
				/// NextVideoPanel; they drive the auto-advance screen.
				/// </summary>
				private VRStandardAssets.Utils.VRInteractiveItem btnReload;
				private VRStandardAssets.Utils.VRInteractiveItem btnContinue;
				public VRStandardAssets.Utils.VRInteractiveItem btnRotateType;
				public VRStandardAssets.Utils.VRInteractiveItem btnLiveBack;
				public WelriRex.RotateWithCamera rotateWithCamera;
				public Text textTimeFlow;
				public Text textDuration;
				public Text textTitle;
				public Text textSubTitle;
				public Text textCurrentPos;
				public Text txtOnlineCount;
				public Text textLive;//按钮文字
				public Text textCountDown;//倒计时文字
				public Text textFinish;//结束文字
				public Text liveDuration;
				public Text countDown;//继续播放文字提示
				public Text nextVideo;//下一个视频标题
				public Text msg;
				private Image i_livestatus_playback;
				private Image i_livestatus_playing;
				private List<VRStandardAssets.Utils.VRInteractiveItem> buttons = new List<VRStandardAssets.Utils.VRInteractiveItem>();
				private List<Sprite> btnHoverImages = new List<Sprite>();
				private List<Sprite> btnUnhoverImages = new List<Sprite>();

				//进度条----------
				public GameObject seekBarBackGroundLeft;
				public GameObject seekBarBackGroundRight;
				public GameObject seekBarBackGroundNormal;
				public GameObject currentPos;
				public GameObject play_glow;
				public GameObject m_showUICollider;
				public GameObject SeekDuration;
				public GameObject centerInfo;
				public GameObject NextVideoPanel;
				public GameObject livePlaying;
				public GameObject panelPlay;
				public GameObject panelLiveCountDown;
				public GameObject panelLiveEnd;
				public GameObject iconOnline;
				public Slider seekBar;
				public Slider volumeBar;
				public MeshRenderer videoThumbImage;
				/// <summary>
				/// Duration in seconds, written by SetDuration; every percent/seconds conversion
				/// below multiplies or divides by it, guarded with &gt; 0.1 so a zero duration
				/// yields 0 instead of a division by zero.
				/// </summary>
				public int duration; //unit---seconds
				/// <summary>
				/// Seek target as a fraction of duration, written by sliderHoverCallBack and
				/// seekShowToast and consumed by SeekClick, seekTo, addSeek and minusSeek.
				/// </summary>
				private float seekPercent;
				private float hoverVolumePercent;
				private VRStandardAssets.Utils.GalnetixReticle _reticle;
				/// <summary>
				/// Looked up lazily with FindObjectOfType and cached; while no GalnetixReticle
				/// exists the field stays null and the search repeats on each access.
				/// </summary>
				private GalnetixReticle reticle {
						get {
								if (this._reticle == null) {
										this._reticle = FindObjectOfType<GalnetixReticle>();
								}
								return this._reticle;
						}
				}



				//事件
				public Action OnPlayVideo;
				public Action OnPauseVideo;
				public Action OnStopVideo;
				public Action OnNextVideo;
				public Action OnLastVideo;
				public Action OnLockView;
				/// <summary>
				/// Arguments are the seek fraction and the duration in seconds.
				/// </summary>
				public Action<float,int> OnSeek;
				public Action<float> OnVolume;
				/// <summary>
				/// Raised from VideoFormatPanel.Format through RotateDimensionChange.
				/// </summary>
				public Action<int,int,int> OnRotateDimensionChange;//分别为rotate,dimension,transcoding
				/// <summary>
				/// Set by setPanelState; showBtnLockView uses it to decide whether the lock button
				/// comes back after a seek toast.
				/// </summary>
				private bool canBtnLockViewShow = false;
				/// <summary>
				/// True while the compact seek toast is showing; further steps then keep updating
				/// the toast instead of the seek bar, until seekTo clears it.
				/// </summary>
				private bool seeking = false;
				/// <summary>
				/// When true, showPauseBtn leaves the pause button visible and
				/// ResetPlayAndPausePanelState does not turn it on.
				/// </summary>
				private bool isShowCenterView = false;//直播时是否显示中间按钮信息
				/// <summary>
				/// Start of the live broadcast as handed to showLivePlaying; passed to
				/// CommonUtils.countLiveDuration once per second.
				/// </summary>
				private string beginTime;
				public YKVideoFormatPanel VideoFormatPanel;//转码和旋转
				//Local Conf
				private bool canBtnRotateTypeShow = false;


				/// <summary>
				/// Every lookup here uses a fixed child path, so renaming or moving a child makes
				/// Find return null and the GetComponent call throw. These assignments replace any
				/// inspector values, but VideoFormatPanel is not looked up and must already be
				/// assigned because it is subscribed to at the end.
				/// </summary>
				protected void Awake ()
				{
						vrCollider = this.transform.Find ("vrCollider").GetComponent<VRStandardAssets.Utils.VRInteractiveItem> ();
						vrCollider.OnOver += vrCollider_OnOver;
						vrCollider.OnOut += vrCollider_OnOut;
						vrCollider.OnClick += VrCollider_OnClick;
						btnPlay = this.transform.Find ("PlayPanel/btnPlay").GetComponent<VRStandardAssets.Utils.VRInteractiveItem> ();
						btnPlay.OnClick += BtnClickPlay;
						btnPause = this.transform.Find ("PlayPanel/btnPause").GetComponent<VRStandardAssets.Utils.VRInteractiveItem> ();
						btnPause.OnClick += BtnClickPause;

						btnLast = this.transform.Find ("PlayPanel/btnLast").GetComponent<VRStandardAssets.Utils.VRInteractiveItem> ();
						btnLast.OnClick += BtnClickLast;
						// btnLast reuses btnNext's hover handlers.
						btnLast.OnOver += BtnNext_OnOver;
						btnLast.OnOut += BtnNext_OnOut;

						btnNext = this.transform.Find ("PlayPanel/btnNext").GetComponent<VRStandardAssets.Utils.VRInteractiveItem> ();
						btnNext.OnClick += BtnClickNext;
						btnNext.OnOver += BtnNext_OnOver;
						btnNext.OnOut += BtnNext_OnOut;


						btnExit = this.transform.Find ("PlayPanel/btnlayout/btnExit").GetComponent<VRStandardAssets.Utils.VRInteractiveItem> ();
						btnExit.OnClick += BtnExit_OnClick;

						btnLockView = this.transform.Find ("PlayPanel/btnlayout/btnLockView").GetComponent<VRStandardAssets.Utils.VRInteractiveItem> ();
						btnLockView.OnClick += BtnLockView;
						panelPlay = this.transform.Find ("PlayPanel").gameObject;

						textTimeFlow = this.transform.Find ("PlayPanel/seekBar/textTimeFlow").GetComponent<Text> ();
						textDuration = this.transform.Find ("PlayPanel/seekBar/textDuration").GetComponent<Text> ();
						seekBarItem = this.transform.Find ("PlayPanel/seekBar").GetComponent<VRStandardAssets.Utils.VRInteractiveItem> ();
						seekBarItem.OnClick += SeekClick;
						seekBar = this.transform.Find ("PlayPanel/seekBar").GetComponent<Slider> ();

						textCurrentPos = this.transform.Find ("PlayPanel/currentPos/textCurrentPos").GetComponent<Text> ();
						currentPos = this.transform.Find ("PlayPanel/currentPos").gameObject;

						textTitle = this.transform.Find ("PlayPanel/TextTitle").GetComponent<Text> ();

						volumeBarItem = this.transform.Find ("PlayPanel/volumeBar").GetComponent<VRStandardAssets.Utils.VRInteractiveItem> ();
						volumeBarItem.OnClick += VolumeClick;

						//转码和旋转
						btnRotateType = this.transform.Find ("PlayPanel/btnRotateType").GetComponent<VRInteractiveItem>();
						btnRotateType.OnClick += BtnRotateType;
						// Hidden at start; ShowBtnRotateType reveals it later only when
						// canBtnRotateTypeShow is true.
						btnRotateType.gameObject.SetActive (false);
						//NextVideo---------
						countDown = this.transform.Find ("NextVideoPanel/countDown").GetComponent<Text> ();
						nextVideo = this.transform.Find ("NextVideoPanel/nextVideo").GetComponent<Text> ();
						btnReload = this.transform.Find ("NextVideoPanel/ButtonBack").GetComponent<VRStandardAssets.Utils.VRInteractiveItem> ();
						btnReload.OnClick += OnReloadClick;
						btnContinue = this.transform.Find ("NextVideoPanel/ButtonContinue").GetComponent<VRStandardAssets.Utils.VRInteractiveItem> ();
						btnContinue.OnClick += OnContinueClick;

			

						msg = this.transform.Find ("SeekDuration/msg").GetComponent<Text>();
						SeekDuration = this.transform.Find ("SeekDuration").gameObject;

						//volume
						volumeBar = this.transform.Find ("PlayPanel/volumeBar").GetComponent<Slider> ();
			
						//recenter
						btnRecenter = this.transform.Find ("btnRecenter").GetComponent<VRInteractiveItem> ();
						btnLiveBack = this.transform.Find ("centerInfo/panelLiveEnd/btnLiveBack").GetComponent<VRInteractiveItem> ();

						// The live-end back button shares the exit handler, so both return home.
						btnLiveBack.OnClick += BtnExit_OnClick;
						centerInfo = this.transform.Find ("centerInfo").gameObject;
						livePlaying = this.transform.Find ("livePlaying").gameObject;
						livePlaying.SetActive (false);
						btnRecenter.OnClick += RecenterClick;

						btnRecenter.OnOver += BtnRecenter_OnOver;
						btnRecenter.OnOut += BtnRecenter_OnOut;

						// Forwards format panel choices to OnRotateDimensionChange.
						VideoFormatPanel.Format += RotateDimensionChange;

				}

				private void BtnLockView ()
				{
						if (OnLockView != null) {
								OnLockView ();
						}
						GalnetixReportManager.ReportkoovrGazeMovie ("lockview");
				}

				/// <summary>
				/// Gazing and clicking on the empty background asks for the control panel to hide,
				/// except in the live-ready scene.
				/// </summary>
				private void VrCollider_OnClick(){
						if (!LorsaNexManager.PLAY_LIVE_READY_SCENE) {
								ApplicationFacade.Instance.SendNotification ("HIDE_CONTROL_PLAY");////播放时，currentpos.activeself仍然是true，控制面板未消失
						}
				}

				private void BtnNext_OnOut ()
				{
				}

				private void BtnNext_OnOver ()
				{
				}

				private void BtnExit_OnClick ()
				{
						LorsaNexManager.Instance.goBackHome ();
				}

				/// <summary>
				/// Stops the pending auto-advance countdown, then switches to the next video at
				/// once.
				/// </summary>
				private void OnContinueClick ()
				{
						LorsaNexManager.Instance.cancelCountDownNextVideo ();
						LorsaNexManager.Instance.playNextVideo ();
				}

				/// <summary>
				/// Cancels the countdown before asking for a reload so the current video is
				/// reloaded instead of being replaced when the countdown ends.
				/// </summary>
				public void OnReloadClick ()
				{
						//停止倒计时播放
						LorsaNexManager.Instance.cancelCountDownNextVideo ();
						ApplicationFacade.Instance.SendNotification ("RELOAD_VIDEO", LorsaNexManager.CurrentPlayVideo);
				}

				//Use this for initialization
				protected void Start ()
				{
				}
				//--------------------------------

				public void setPanelState(bool canBtnLockViewShow,bool canBtnRotateTypeShow = false){
					this.canBtnLockViewShow = canBtnLockViewShow;
					this.canBtnRotateTypeShow = canBtnRotateTypeShow;
					showBtnLockView ();
				}

				/// <summary>
				/// Leaving the background collider cancels every pending HideView, so the panel
				/// stays up while the gaze is elsewhere.
				/// </summary>
				private void vrCollider_OnOut ()
				{
						this.CancelInvoke("HideView");
				}

				/// <summary>
				/// Gaze resting on the background schedules HideView in 3 seconds and shows the
				/// reticle without its circle.
				/// </summary>
				private void vrCollider_OnOver ()
				{
						//show the panel
						this.Invoke("HideView",3f);
						reticle.HideCircle ();
						reticle.Show();
				}

				private void BtnRecenter_OnOut ()
				{
						reticle.Hide ();
				}

				private void BtnRecenter_OnOver ()
				{

				}

				private void RecenterClick ()
				{
						GalnetixReportManager.ReportkoovrGazeMovie ("recenter");
				}

				/// <summary>
				/// Applies the volume fraction remembered by the last volume hover, not the
				/// slider's own value.
				/// </summary>
				public void VolumeClick ()
				{
						if (OnVolume != null) {
								OnVolume (this.hoverVolumePercent);
						}
				}

				public void SeekClick ()
				{
						if (OnSeek != null) {
								OnSeek (this.seekPercent,this.duration);
						}
				}

				/// <summary>
				/// Polls the player immediately and then every 0.5 seconds until StopSeekUpdate
				/// cancels it.
				/// </summary>
				public void StartSeekUpdate ()
				{
						this.InvokeRepeating ("UpdateSeek", 0f, 0.5f);
				}

				public void StopSeekUpdate ()
				{
						this.CancelInvoke ("UpdateSeek");
				}

				public void LockUIWithCamera ()
				{
						//之前用的是TrackedPoseDriver通过影响UICamera来使得UICanvas锁定在相机的中心位置，但后来由于加载VR视频动画后，TrackedPoseDriver效果消失。所以最后使用一个rotation移动与相机一致的脚本跟随相机方向动。
						rotateWithCamera.StartRotationWithCamera();
				}

				public void UnlockUIWithCamera ()
				{
						rotateWithCamera.ResetRotation();
				}

				public void ShowPlayPanel()
				{
						panelPlay.SetActive (true);
				}

				public void HidePlayPanel()
				{
						panelPlay.SetActive (false);
				}

				/// <summary>
				/// The player position is in milliseconds and integer division drops the fraction:
				/// 95,500 ms gives 95 s, and with duration 190 the bar is set to 0.5. A negative
				/// position leaves bar and text unchanged.
				/// </summary>
				protected void UpdateSeek ()
				{
						int flowSeconds = LorsaNexManager.movieCtrl.GetSeekPosition () / 1000;
						if (flowSeconds < 0) {
								return;
						}
						if (this.duration > 0.1) {
								this.seekBar.value = ((float)flowSeconds) / ((float)this.duration);
						} else {
								this.seekBar.value = 0f;
						}
						textTimeFlow.text = CommonUtils.formatTime (flowSeconds);
						return;
			
				}

				/// <summary>
				/// Pauses and signals the end of a trial only for paid content with try type
				/// "time", a non-VIP user and a position past the trial seconds; a trial length of
				/// 0 never pauses. Example: trial 60 s, position 61 s gives a pause and returns
				/// true.
				/// </summary>
				private bool checkTryTime(int flowSeconds){
						if (contentItemvo == null) {
								return false;
						}
						if (contentItemvo.data.paid == 1 && !string.IsNullOrEmpty (contentItemvo.data.GetOrSetTryType) && contentItemvo.data.GetOrSetTryType.Equals("time") && !GalnetixUserManager.Instance.isVIP && flowSeconds > contentItemvo.data.GetOrSetTrySeconds) {
								if(contentItemvo.data.GetOrSetTrySeconds == 0){
										return false;
								}
								OnPauseVideo ();
								ApplicationFacade.Instance.SendNotification ("TRYSEE_VIDEO_END", contentItemvo.isMovieOrMovieLibrarySeries);
								return true;
						}
						return false;
				}

				/// <summary>
				/// Steps ten seconds forward from the current seek fraction: duration 200 and
				/// seekPercent 0.5 give 110 s, i.e. 0.55. A step past the end is ignored instead of
				/// clamped.
				/// </summary>
				public void addSeek(){
						float value = seekPercent * duration + 10.00f;
						if (value > this.duration) {
								return;
						}
						seekShowToast (value);
				}

				/// <summary>
				/// Ten-second step back; a result below 0 is ignored, so from 5 s the position does
				/// not move to 0.
				/// </summary>
				public void minusSeek(){
						float value = seekPercent * duration - 10.00f;
						if (value < 0) {
								return;
						}
						seekShowToast (value);
				}

				/// <summary>
				/// Commits a stepped seek: clears seeking, restarts the hide timer and reticle
				/// through vrCollider_OnOver, restores the panel layout, then raises OnSeek with
				/// the stepped fraction.
				/// </summary>
				public void seekTo(){
						seeking = false;
						vrCollider_OnOver();
						hideSeekToast ();
						if (OnSeek != null) {
								OnSeek (seekPercent,duration);
						}
				}

				/// <summary>
				/// Converts the stepped seconds to seekPercent and cancels auto-hide. If the panel
				/// is hidden or a toast is already up, only the compact toast shows
				/// "position/duration"; otherwise the seek bar and time text move, but no seek is
				/// sent until seekTo.
				/// </summary>
				private void seekShowToast(float flowSeconds){
						vrCollider_OnOut ();
						if (this.duration > 0.1f) {
								seekPercent = (float)flowSeconds / (float)duration;
						} else {
								seekPercent = 0f;
						}
						if (gameObject.activeSelf == false || seeking == true) {
								seeking = true;
								showSeekToast ();
								msg.text = CommonUtils.formatTime ((int)flowSeconds) + "/" + CommonUtils.formatTime (duration);
								Debug.Log ("msg.text: " + msg.text);
						} else {
								this.seekBar.value = seekPercent;
								textTimeFlow.text = CommonUtils.formatTime ((int)flowSeconds);
						}
				}

				/// <summary>
				/// Clears PLAYING before pausing, so BtnClickPlay and BtnClickPause ignore clicks
				/// until PLAYING is set again; ResumeOutside does not check the flag.
				/// </summary>
				public void PauseOutside ()
				{
						LorsaNexManager.PLAYING = false;
						if (OnPauseVideo != null) {
								OnPauseVideo ();
						}
						//播放完再显示播放按键
						showPauseBtn ();
				}

				public void ResumeOutside ()
				{
						if (OnPlayVideo != null) {
								OnPlayVideo ();
						}
						btnPlay.gameObject.SetActive (false);
						btnPause.gameObject.SetActive (true);
				}

				/// <summary>
				/// The play button always appears; the pause button is hidden only outside the live
				/// center view.
				/// </summary>
				public void showPauseBtn ()
				{
						//播放完再显示播放按键
						if (!isShowCenterView) {
								btnPause.gameObject.SetActive (false);
						}
						btnPlay.gameObject.SetActive (true);
				}

				/// <summary>
				/// Ignored while PLAYING is false. The buttons swap whether or not a listener
				/// exists, but the report is sent only when OnPlayVideo is set.
				/// </summary>
				protected void BtnClickPlay ()
				{
						if (!LorsaNexManager.PLAYING) {
								return;
						}
						if (OnPlayVideo != null) {
								OnPlayVideo ();
								GalnetixReportManager.ReportkoovrGazeMovie ("play");
						}
						//------------------------------------
						btnPlay.gameObject.SetActive (false);
						btnPause.gameObject.SetActive (true);
				}

				private void hidePanle ()
				{
						HideView ();
				}

				/// <summary>
				/// Mirror of BtnClickPlay: same PLAYING gate, and the buttons swap to show play.
				/// </summary>
				public void BtnClickPause ()
				{
						if (!LorsaNexManager.PLAYING) {
								return;
						}
						if (OnPauseVideo != null) {
								OnPauseVideo ();
								GalnetixReportManager.ReportkoovrGazeMovie ("pause");
						}
						//-----------------------
						this.btnPlay.gameObject.SetActive (true);
						this.btnPause.gameObject.SetActive (false);

				}

				protected void BtnClickStop ()
				{
						if (OnStopVideo != null) {
								OnStopVideo ();
								GalnetixReportManager.ReportkoovrGazeMovie ("quit");
						}
				}

				/// <summary>
				/// Clears PLAYING before switching; seekPercent is reset to 0 only when a listener
				/// is attached.
				/// </summary>
				protected void BtnClickLast ()
				{
						LorsaNexManager.PLAYING = false;
						if (OnLastVideo != null) {
								seekPercent = 0;
								OnLastVideo ();
								GalnetixReportManager.ReportkoovrGazeMovie ("previous");
						}
				}

				protected void BtnClickNext ()
				{
						LorsaNexManager.PLAYING = false;
						if (OnNextVideo != null) {
								seekPercent = 0;
								OnNextVideo ();
								GalnetixReportManager.ReportkoovrGazeMovie ("next");
						}
				}

				/// <summary>
				/// Trims the title to fit a width of 760 with a suffix, as computed by
				/// TextWidth.StripLengthWithSuffix.
				/// </summary>
				public void SetTitle (string t)
				{
						textTitle.text = TextWidth.StripLengthWithSuffix (t, textTitle, 760);
				}

				public void SetSubTitle (string t)
				{
						//nothing
				}
				/// <summary>
				/// textCountDown is not found in Awake and must come from the inspector.
				/// </summary>
				public void SetCountDownTime(string t)
				{
						textCountDown.text = t;
				}

				/// <summary>
				/// Besides the label, this sets the divisor every seek conversion uses, so it must
				/// be called before seeking gives sensible fractions.
				/// </summary>
				public void SetDuration (int seconds)
				{
						this.duration = seconds;
						textDuration.text = CommonUtils.formatTime (seconds);
				}

				public void SetTitleAndDuration (string t, int seconds)
				{
						SetTitle (t);
						SetDuration (seconds);
				}

				//主动调用界面显示
				public void ShowView (bool isLockPanelInTheFront = false)
				{
						justShowControl (isLockPanelInTheFront);
						PlatformManager.instance.ShowController ();
				}

				/// <summary>
				/// Order: panel on, theater light half on, panel turned to the tracking camera's
				/// heading, video menu hidden, reticle shown, "active" reported.
				/// </summary>
				private void justShowControl (bool isLockPanelInTheFront = false)
				{
						ShowPlayPanel ();
						TheaterStateCtrlManager.TheaterLightHalfOn ();
						Transform tracker = PlatformManager.instance.getTrackingCameraTransform ();
						//播放时控制面板:   
						ShowControl (this.transform.parent, Vector3.one, this.transform.localScale, tracker.eulerAngles, isLockPanelInTheFront);
						ApplicationFacade.Instance.SendNotification ("HIDE_PLAY_VIDEO_MENU");
						reticle.Show ();
						GalnetixReportManager.ReportkoovrGazeMovie ("active");
				}

				/// 设置进度条背景
				public void SetSeekBarBackGroundImage ()
				{
						if (contentItemvo.data == null) {
								Debug.Log ("devlog=====contentItemvo.data为空");
								return;
						}
						if (!GalnetixUserManager.Instance.isVIP) { 
								if (contentItemvo.data.paid == 1) { 
								
										if (string.IsNullOrEmpty (contentItemvo.data.GetOrSetTryType)) {
												Debug.Log ("devlog=====contentItemvo.data.tryType为空");
												return;
										}
										switch (contentItemvo.data.GetOrSetTryType) {
										
										case "time":
												// The three background objects are found by path
												// only the first time they are needed.
												if ((seekBarBackGroundLeft == null) || (seekBarBackGroundRight == null)) {
														//能否获取到对象
														seekBarBackGroundLeft = this.transform.Find ("PlayPanel/seekBar/BackgroundLeft").gameObject;
														seekBarBackGroundRight = this.transform.Find ("PlayPanel/seekBar/BackgroundRight").gameObject;
														seekBarBackGroundNormal = this.transform.Find ("PlayPanel/seekBar/Background").gameObject;
												}
												Debug.Log ("devlog=====设置SetSeekBarBackGroundImage");
												Debug.Log ("devlog=====contentItemvo.duration=" + contentItemvo.duration);
												if (contentItemvo.duration == 0) {
														this.Invoke ("SetSeekBarBackGroundImage", 0.5f);	//自动延时调用
														return;
												}
												int trySeconds = contentItemvo.data.GetOrSetTrySeconds;
												Debug.Log ("devlog=====最原始的trySeconds=" + contentItemvo.data.GetOrSetTrySeconds);
												if (trySeconds == 0) {
														seekBarBackGroundNormal.SetActive (true);
														seekBarBackGroundLeft.SetActive (false);
														seekBarBackGroundRight.SetActive (false);
														return;
												}
												seekBarBackGroundNormal.SetActive (false);
												seekBarBackGroundLeft.SetActive (true);
												seekBarBackGroundRight.SetActive (true);

												//bar的宽度
												float barWidth = seekBarBackGroundNormal.GetComponent<RectTransform> ().rect.width;
												Debug.Log ("devlog=====widthNormal=" + barWidth);
												//如果trySeconds超出进度条所计算出的秒数，则trySeconds数值原础为儿童进度条计算的秒数
												if ( trySeconds > contentItemvo.duration) {
														Debug.Log ("devlog=====trySeconds > (int)contentItemvo.duration trySeconds=" + trySeconds +"  contentItemvo.duration=" + (int)contentItemvo.duration);
														trySeconds = (int)contentItemvo.duration / 2;//相对于拥有100分秒 则设置trySeconds是50秒，防止超出进度条范围
														contentItemvo.data.GetOrSetTrySeconds = trySeconds;
												}
												float leftWidth = (float)trySeconds / (float)contentItemvo.duration * barWidth;
												Debug.Log ("devlog=====(float)contentItemvo.duration=" + (float)contentItemvo.duration + 
													"  trySeconds=" + trySeconds +
														"  widthNormal=" + barWidth +
														"  width=" + leftWidth);
												//背景进度条
												RectTransform left = seekBarBackGroundLeft.GetComponent<RectTransform> ();
												Rect rectLeft = left.rect;
												left.sizeDelta = new Vector2 (leftWidth, rectLeft.height);
												RectTransform right = seekBarBackGroundRight.GetComponent<RectTransform> ();
												Rect rectRight = right.rect;
												right.sizeDelta = new Vector2 (barWidth - leftWidth, rectRight.height);
												//日志
												Debug.Log ("devlog=====seekBarBackGroundLeft.width=" + leftWidth + "  seekBarBackGroundRight.width=" + (barWidth - leftWidth) + "trySeconds=" + contentItemvo.data.GetOrSetTrySeconds);

												break;
										// The "cannot" and "episodes" cases leave the backgrounds
										// unchanged.
										case "cannot":

												break;
										case "episodes":
												int trySection = contentItemvo.data.GetOrSetTryEpisodes;

												break;
										}

								} else {
										if ((seekBarBackGroundLeft == null) || (seekBarBackGroundRight == null)) { //能否获取到对象
												seekBarBackGroundLeft = this.transform.Find ("PlayPanel/seekBar/BackgroundLeft").gameObject;
												seekBarBackGroundRight = this.transform.Find ("PlayPanel/seekBar/BackgroundRight").gameObject;
												seekBarBackGroundNormal = this.transform.Find ("PlayPanel/seekBar/Background").gameObject;
										}
										seekBarBackGroundNormal.SetActive (true);
										seekBarBackGroundLeft.SetActive (false);
										seekBarBackGroundRight.SetActive (false);
								}
						} else {
								// For VIP users the plain background is restored only if the split
								// objects were already looked up earlier.
								if ((seekBarBackGroundLeft != null) && (seekBarBackGroundRight != null) && (seekBarBackGroundNormal != null)) {
										seekBarBackGroundNormal.SetActive (true);
										seekBarBackGroundLeft.SetActive (false);
										seekBarBackGroundRight.SetActive (false);
								}
						}

				}

				/// <summary>
				/// Null-checked because it runs through a delayed Invoke from HideView.
				/// </summary>
				public void HideReticle ()
				{
						if (reticle != null) {
								reticle.Hide ();
						}
				}

				public void ResetPlayAndPausePanelState ()
				{
						if (!isShowCenterView) {
								btnPause.gameObject.SetActive (true);
						}
						btnPlay.gameObject.SetActive (false);
				}

				/// <summary>
				/// The parent's rotation is reset and then turned only by the camera's yaw, so
				/// camera angles (20, 90, 5) give (0, 90, 0) and the panel stays level. With
				/// lockPanelToTheFront the parent stays at identity. centerInfo is hidden here, so
				/// live callers must turn it on afterwards.
				/// </summary>
				protected void ShowControl (Transform parent, Vector3 pos, Vector3 localScale, Vector3 angle, bool lockPanelToTheFront = false)
				{
						this.gameObject.SetActive (true);
						centerInfo.SetActive (false);
						parent.transform.rotation = Quaternion.identity;
						if (!lockPanelToTheFront) {
								Vector3 newAngle = new Vector3 (0, angle.y, 0);
								parent.transform.Rotate (newAngle);
						}
				}

				//主动调用界面隐藏
				public void HideView ()
				{
						// 网络请求时不允许隐藏界面
						if (LorsaNexNetworkManager.NETWORK_SCENE) {
								return;
						}

						this.Invoke ("HideReticle", 0.2f);
						this.gameObject.SetActive (false);
						VideoFormatPanel.HideView ();
						ApplicationFacade.Instance.SendNotification ("SHOW_PLAY_VIDEO_MENU");
						ApplicationFacade.Instance.SendNotification ("HIDE_PANEL_VIDEO_SELECTION");
						ApplicationFacade.Instance.SendNotification ("HIDE_PANEL_VIDEO_RECOMMEND");

						PlatformManager.instance.HideController ();
				}

				/// <summary>
				/// Truncates to whole seconds: duration 200 and 0.25 give 50.
				/// </summary>
				protected string ComputeCurrentByPercent (float percent)
				{
						float value = this.duration * percent;
						return CommonUtils.formatTime ((int)value);
				}

				/// <summary>
				/// Hover callbacks are registered on every enable and removed in OnDisable, so they
				/// are active only while the panel is visible. Volume polling starts after 0.1 s
				/// and repeats every 0.3 s.
				/// </summary>
				protected void OnEnable ()
				{
						//播放视频场景进度条滑动
						SliderHoverManager.Instance.RegisterSliderHoverEvent (this.seekBar.gameObject, new SliderHoverManager.SliderHoverCallBack (sliderHoverCallBack), new SliderHoverManager.SliderUnhoverCallBack (sliderUnhoverCallBack));
						SliderHoverManager.Instance.RegisterSliderHoverEvent (this.volumeBar.gameObject, new SliderHoverManager.SliderHoverCallBack (volumeHoverCallBack), new SliderHoverManager.SliderUnhoverCallBack (volumeUnhoverCallBack));
						InvokeRepeating ("UpdateVolume", 0.1f, 0.3f);

				}

				protected void OnDisable ()
				{
						SliderHoverManager.Instance.RemoveSliderHoverEvent (this.seekBar.gameObject);
						SliderHoverManager.Instance.RemoveSliderHoverEvent (this.volumeBar.gameObject);
						CancelInvoke ("UpdateVolume");
				}

				/// <summary>
				/// Keeps the volume slider in step with the audio manager, overwriting any slider
				/// change within 0.3 s.
				/// </summary>
				private void UpdateVolume ()
				{
						float value = GalnetixAudioManager.Instance.getCurrentVolume ();
						volumeBar.value = value;
				}

				/// <summary>
				/// Remembers the hovered fraction for SeekClick and moves the time bubble along the
				/// scaled bar. Example: width 400 at scale 1.5 is 600, and 0.25 gives x = 150 - 300
				/// = -150; x is clamped to ±300. Hovering also cancels auto-hide.
				/// </summary>
				protected void sliderHoverCallBack (float percent)
				{
						seekPercent = percent;

						currentPos.SetActive (true);
						textCurrentPos.text = ComputeCurrentByPercent (percent);

						float seekBarWidth = this.seekBar.GetComponent<RectTransform> ().rect.width * this.seekBar.transform.localScale.x;
						Vector3 newCurrentPos = currentPos.transform.localPosition;
						float newX = seekBarWidth * percent - seekBarWidth / 2f;
						if (newX < -seekBarWidth / 2) {
								newX = -seekBarWidth / 2;
						} else if (newX > seekBarWidth / 2) {
								newX = seekBarWidth / 2;
						}
						currentPos.transform.localPosition = new Vector3 (newX, newCurrentPos.y, newCurrentPos.z);

						this.CancelInvoke ("HideView");
				}

				protected void sliderUnhoverCallBack ()
				{
						currentPos.SetActive (false);
				}

				/// <summary>
				/// Only records the fraction; VolumeClick applies it.
				/// </summary>
				protected void volumeHoverCallBack (float percent)
				{
						hoverVolumePercent = percent;
						this.CancelInvoke ("HideView");
				}

				protected void volumeUnhoverCallBack ()
				{
						//nothing
				}

				/// <summary>
				/// Activates the object even if the panel was hidden, then swaps the full panel for
				/// the compact toast. HideBtnRotateType also closes the format panel.
				/// </summary>
				private void showSeekToast ()
				{
						gameObject.SetActive (true);
						HidePlayPanel ();
						SeekDuration.SetActive (true);
						hideBtnLockView ();
						HideBtnRotateType ();
				}

				/// <summary>
				/// Restores the full panel layout before hiding the whole view, so the next
				/// ShowView shows the normal panel rather than the toast.
				/// </summary>
				private void hideSeekToast ()
				{
						ShowPlayPanel ();
						SeekDuration.SetActive (false);
						showBtnLockView ();
						ShowBtnRotateType ();
						HideView ();
				}

				private void showBtnLockView ()
				{
					btnLockView.gameObject.SetActive (canBtnLockViewShow);
				}

				private void hideBtnLockView ()
				{
					this.btnLockView.gameObject.SetActive (false);
				}

				//直播相关 ---------------

				/// <summary>
				/// 展示直播倒计时
				/// </summary>
				public void ShowPanelLiveCountDown ()
				{
						panelLiveCountDown.SetActive (true);
				}

				public void HidePanelLiveCountDown ()
				{
						panelLiveCountDown.SetActive (false);
				}

				/// <summary>
				/// 展示直播结束
				/// </summary>
				public void ShowPanelLiveEnd ()
				{
						panelLiveEnd.SetActive (true);
				}

				public void HidePanelLiveEnd ()
				{
						panelLiveEnd.SetActive (false);
				}


				//是否播放前显示中间按钮
				public void showLiveCenterView (bool isLive, int liveStatus)
				{
						if (isLive) {
								Debug.LogError ("showLiveCenterView"+liveStatus);
								isShowCenterView = true;
								ShowView (false);
								centerInfo.SetActive (true);
								HidePlayPanel ();
						
								if (liveStatus == ContentItemVO.LIVE_FORMATING) {
										HidePanelLiveCountDown ();
										ShowPanelLiveEnd ();
								} else {
										ShowPanelLiveCountDown ();
										HidePanelLiveEnd ();
								}
								this.seekBar.gameObject.SetActive (false);
								this.btnNext.gameObject.SetActive (false);
								this.btnLast.gameObject.SetActive (false);
								this.btnPlay.gameObject.SetActive (false);
								this.btnRecenter.gameObject.SetActive (false);

						}
				}

				/// <summary>
				/// LIVE_PLAYBACK restores seek bar and previous/next with play hidden; LIVE_PLAYING
				/// hides them and shows play. Other statuses only clear the center view.
				/// </summary>
				public void hideCenterView (bool isLive, int liveStatus)
				{
						if (isLive) {
								isShowCenterView = false;
								centerInfo.SetActive (false);
								if (liveStatus == ContentItemVO.LIVE_PLAYBACK) {
										Debug.Log ("ContentItemVO.LIVE_PLAYBACK");
										this.seekBar.gameObject.SetActive (true);
										this.btnNext.gameObject.SetActive (true);
										this.btnLast.gameObject.SetActive (true);
										this.btnPlay.gameObject.SetActive (false);
								} else if (liveStatus == ContentItemVO.LIVE_PLAYING) {
										this.seekBar.gameObject.SetActive (false);
										this.btnNext.gameObject.SetActive (false);
										this.btnLast.gameObject.SetActive (false);
										this.btnPlay.gameObject.SetActive (true);
								}
						}
				}

				/// <summary>
				/// 开始播放live视频，右上角展示livePanle
				/// </summary>
				/// <param name="beginTime">Begin time.</param>
				public void showLivePlaying (string beginTime)
				{
						livePlaying.gameObject.SetActive (true);
						this.beginTime = beginTime;
						InvokeRepeating ("setLiveDurationTime", 0f, 1f);
				}

				/// <summary>
				/// 直播时增加计算
				/// </summary>
				public void setLiveDurationTime ()
				{
						liveDuration.text = "直播时间: " + CommonUtils.countLiveDuration (beginTime);
				}

				/// <summary>
				/// The badge is 80 wide without the online icon and 120 wide with it; counts of 0
				/// or below hide the icon but still set the text.
				/// </summary>
				public void setLiveCount(int playCount){
						//设置右上角直播人数:
						if (playCount <= 0) {
								iconOnline.SetActive (false);
								livePlaying.GetComponent<RectTransform> ().sizeDelta = new Vector2 (80, 10);
						} else {
								iconOnline.SetActive (true);
								livePlaying.GetComponent<RectTransform> ().sizeDelta = new Vector2 (120, 10);
						}
						//设置右上角直播人数
						txtOnlineCount.text = playCount + "人在看";
				}

				public void hideLivePlaying ()
				{
						CancelInvoke ("setLiveDurationTime");
						livePlaying.gameObject.SetActive (false);
				}

				public void hideNextBtn(){
					//直播播控页面显示上下集按钮
					this.btnNext.gameObject.SetActive (false);
					this.btnLast.gameObject.SetActive (false);
				}

				public void hideSeekBar(){
						this.seekBar.gameObject.SetActive (false);
				}
				//直播相关 ---------------

				/// <summary>
				/// 外部展示控制面板
				/// </summary>
				public void ShowLocalView (int rotate, int dimension, int transcoding)
				{
						VideoFormatPanel.HideView ();
						VideoFormatPanel.InitView (rotate, dimension, transcoding);
				}

				/// <summary>
				/// 切换视角比例按钮
				/// </summary>
				public void BtnRotateType ()
				{//显示
						if (!VideoFormatPanel.gameObject.activeSelf) {
								VideoFormatPanel.ShowView ();
								ApplicationFacade.Instance.SendNotification ("HIDE_CONTROL_PANEL_WHEN_LOCAL_TYPE_SHOW");
								//显示转码和旋转界面
						}
				}

				private void RotateDimensionChange (int r, int d, int t)
				{
						if (OnRotateDimensionChange != null) {
								OnRotateDimensionChange (r, d, t);
						}
				}

				/// <summary>
				/// Only sends the recenter report through RecenterClick; no transform is changed in
				/// this class.
				/// </summary>
				public void LocalVideoRecenter ()
				{
						RecenterClick ();
				}

				/// <summary>
				/// The visibility depends on the flag last passed to setPanelState.
				/// </summary>
				public void ShowBtnRotateType ()
				{
						this.btnRotateType.gameObject.SetActive (canBtnRotateTypeShow);
				}

				public void HideBtnRotateType ()
				{
						this.btnRotateType.gameObject.SetActive (false);
						VideoFormatPanel.HideView ();
				}

				/// <summary>
				/// Recovers the default conf.
				/// </summary>
				public void RestoreDefaultConf (bool isTidbit = false)
				{//后面两个按钮
						this.btnNext.gameObject.SetActive (true);
						this.btnLast.gameObject.SetActive (true);
						seekBar.gameObject.SetActive (true);
						//直播相关
						hideLivePlaying ();
						HideBtnRotateType ();
						btnPlay.gameObject.SetActive (false);
						btnPause.gameObject.SetActive (true);
				}
		}
}
