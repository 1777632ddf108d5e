/*
 * Runs a VR waiting-room panel for a live-house item. ShowView lazily looks up its child widgets
 * and wires their gaze and click events, and ChangeLiveHouseInfo fills them from a ContentItemVO
 * and loads its images. It then picks which widgets show according to liveHouseStatus. Play, pause
 * and back are handed to the OnPlayVideo, OnPauseVideo and OnBack callbacks set by the owner, and
 * this class only swaps the button visibility. Captions with many lines scroll in a looping
 * DOTween move from the position recorded in init, which HideView pauses and resets. ShowView must
 * run before ChangeLiveHouseInfo or the caption methods, because the private widget references are
 * only filled by init.
 */
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using System.Linq;
using DG.Tweening;

namespace WelriRex
{
public class WaitingRoomPanel : YKUIParent
{
	private Text SingerName;
	private Text SingerIntroduction;
	private Text CaptionText;
	private Text CaptionSmallText;
	private Text LiveStatusText;

	private GalnetixReticle reticle;
	private GameObject MiddleInfo;
	private GameObject IntrodutionMask;
	private GameObject CountDown;
	private GameObject CertenSinger;
	private GameObject Mask;
	private Text Subtitle;
	private Text Title;
	private Text countDownText;
	private Text SingerDesc;
	private Text more;
	
	public VRInteractiveItem btnBack;
	public VRInteractiveItem vrCollider;
	public VRInteractiveItem SingerInfo;
	public VRInteractiveItem closeDesc;
	public VRInteractiveItem ForbiddenCollider;
	public System.Action OnBack;
	public System.Action OnPlayVideo;
	public System.Action OnPauseVideo;
	public RawImage adverse;
	public RawImage SingerPhoto;
	public RawImage SingerIcon;

	public VRInteractiveItem btnPlay;
	public VRInteractiveItem btnPause;
	public GameObject ControlItems;

	/// <summary>
	/// Captions with up to this many newline-separated lines go to the static small text; longer
	/// ones scroll in CaptionText.
	/// </summary>
	private const int CAPTION_MAX_LINES = 8;
	private Image play_glow;
	private MeshRenderer BGLSphere;
	/// <summary>
	/// Captured at the end of init; it is the start point of the scroll tween and the value
	/// HideView restores.
	/// </summary>
	private Vector3 CaptionTextPos;//解说词初始位置

	/// <summary>
	/// Set at the top of init so the lookups and event subscriptions happen once per instance;
	/// HideView skips its cleanup while this is false.
	/// </summary>
	private bool inited;
	/// <summary>
	/// True only when the last intro counted as long; SingerInfo_OnClick opens the description
	/// popup only then.
	/// </summary>
	private bool showMore;
	/// <summary>
	/// Compared with pic3 so the background sphere reloads only when the address changes.
	/// </summary>
	private string currentLiveBgUrl = string.Empty;//正在显示的背景图的地址
	/// <summary>
	/// Stays -1 until getLiveHouseStatus copies the content's liveHouseStatus.
	/// </summary>
	private int status = -1;
	ContentItemVO liveHouseContent;

	/// <summary>
	/// Built with SetAutoKill(false), so it survives completion and stopCaption can still pause it.
	/// </summary>
	private DG.Tweening.Tweener paneltweener;


	/// <summary>
	/// Every widget is found by its path under this transform, so renaming or moving a child makes
	/// that line throw when it dereferences a missing result.
	/// </summary>
	private void init()
	{
		inited = true;
		
		ControlItems = transform.Find("ControlItems").gameObject;

		btnBack = transform.Find("ControlItems/Notice/btnBack").GetComponent<VRInteractiveItem>();
		adverse = transform.Find("ControlItems/Advertise").GetComponent<RawImage>();
		
		SingerPhoto = transform.Find("ControlItems/SingerInfo/SingerPhoto").GetComponent<RawImage>();
		SingerIcon = transform.Find("ControlItems/SingerInfo/SingerIcon").GetComponent<RawImage>();
		
		SingerName = transform.Find("ControlItems/SingerInfo/SingerName").GetComponent<Text>();
		SingerIntroduction = transform.Find("ControlItems/SingerInfo/IntrodutionMask/SingerIntroduction").GetComponent<Text>();
		CaptionText = transform.Find("ControlItems/MiddleInfo/IntrodutionMask/CaptionText").GetComponent<Text>();

		vrCollider = transform.Find("ControlItems/vrCollider").GetComponent<VRInteractiveItem>();
		ForbiddenCollider = transform.Find("ControlItems/MiddleInfo/ForbiddenCollider").GetComponent<VRInteractiveItem>();

		// Takes the first GalnetixReticle found anywhere in the scene, not one under this panel.
		reticle = FindObjectOfType<GalnetixReticle>();

		MiddleInfo = transform.Find("ControlItems/MiddleInfo").gameObject;
		CertenSinger = transform.Find("ControlItems/SingerInfo/CertenSinger").gameObject;
		CountDown = transform.Find("ControlItems/MiddleInfo/CountDown").gameObject;
		IntrodutionMask = transform.Find("ControlItems/MiddleInfo/IntrodutionMask").gameObject;

		Subtitle = transform.Find("ControlItems/WaitRoomLabel/Subtitle").GetComponent<Text>();
		Title = transform.Find("ControlItems/WaitRoomLabel/Title").GetComponent<Text>();

		btnPlay = transform.Find("ControlItems/btnPlay").GetComponent<VRInteractiveItem>();
		btnPause = transform.Find("ControlItems/btnPause").GetComponent<VRInteractiveItem>();
		countDownText = transform.Find("ControlItems/MiddleInfo/CountDown/countDownText").GetComponent<Text>();

		SingerDesc = transform.Find("ControlItems/SingerInfo/CertenSinger/SingerDesc").GetComponent<Text>();
		CaptionSmallText = transform.Find("ControlItems/MiddleInfo/CaptionSmallText").GetComponent<Text>();
		LiveStatusText = transform.Find("ControlItems/MiddleInfo/LiveStatusText").GetComponent<Text>();
		SingerInfo = transform.Find("ControlItems/SingerInfo").GetComponent<VRInteractiveItem>();
		closeDesc = transform.Find("ControlItems/SingerInfo/CertenSinger/closeDesc").GetComponent<VRInteractiveItem>();
		more = transform.Find("ControlItems/SingerInfo/more").GetComponent<Text>();

		play_glow = transform.Find("ControlItems/play-glow").GetComponent<Image>();
		BGLSphere = transform.Find("BackGroundUD/Lsphere").GetComponent<MeshRenderer>();
		Mask = transform.Find("ControlItems/MiddleInfo/Mask").gameObject;

		vrCollider.OnOver += vrCollider_OnOver;
		vrCollider.OnOut += vrCollider_OnOut;
		vrCollider.OnClick += VrCollider_OnClick;

		btnBack.OnClick += OnBackClick;
		btnPlay.OnClick += BtnClickPlay;
		btnPause.OnClick += BtnClickPause;
		SingerInfo.OnClick += SingerInfo_OnClick;
		closeDesc.OnClick += CloseDesc_OnClick;
		CaptionTextPos = CaptionText.transform.localPosition;
	}

	/// <summary>
	/// Reverses SingerInfo_OnClick by hiding the popup and bringing the middle mask back.
	/// </summary>
	void CloseDesc_OnClick ()
	{
		CertenSinger.gameObject.SetActive(false);
		Mask.SetActive(true);
	}

	void SingerInfo_OnClick ()
	{
		GalnetixReportManager.ReportLiveHouseCickShow();
		// The click is reported every time, but the popup opens only if it is closed and the intro
		// was long enough to need it.
		if(!CertenSinger.gameObject.activeSelf && showMore)//open
		{
			CertenSinger.gameObject.SetActive(true);
			Mask.SetActive(false);
		}
	}

	/// <summary>
	/// A click on the background collider toggles the whole control overlay.
	/// </summary>
	void VrCollider_OnClick()
	{		
		if (ControlItems.gameObject.activeSelf)
			HidePanel ();
		else
			ShowPanel ();
	}

	void vrCollider_OnOut()
	{
		// Cancels the auto-hide scheduled on gaze-over, so the overlay hides only if the gaze
		// stays on the collider for the full 3 seconds.
		CancelInvoke ("HidePanel");
	}

	void vrCollider_OnOver()
	{
		// Invoke works by method name, so renaming HidePanel would silently stop the auto-hide.
		Invoke ("HidePanel", 3f);
		reticle.HideCircle();
		reticle.Show ();

	}

	public void HideReticle()
	{
		reticle.Hide ();
	}

	/// <summary>
	/// Only one of the play and pause buttons is visible at a time; after playing, the pause button
	/// is the one offered.
	/// </summary>
	protected void BtnClickPlay()
	{
		if(OnPlayVideo != null ) OnPlayVideo();
		btnPlay.gameObject.SetActive(false);
		btnPause.gameObject.SetActive(true);
	}

	protected void BtnClickPause()
	{
		if(OnPauseVideo != null ) OnPauseVideo();
		btnPlay.gameObject.SetActive(true);
		btnPause.gameObject.SetActive(false);

	}

	/// <summary>
	/// Leaving hides both buttons, whatever was playing.
	/// </summary>
	private void OnBackClick()
	{
		if(OnBack != null )
			OnBack();
		btnPlay.gameObject.SetActive(false);
		btnPause.gameObject.SetActive(false);
	}

	/// <summary>
	/// Resets the panel to its playing look: pause shown, play hidden and the description popup
	/// closed.
	/// </summary>
	public void ShowView()
	{
		if(!inited) init ();
		gameObject.SetActive (true);
		reticle.Show ();
		btnPause.gameObject.SetActive(true);
		btnPlay.gameObject.SetActive(false);
		CertenSinger.gameObject.SetActive(false);
		
	}

	/// <summary>
	/// The object is deactivated even before init, but the caption cleanup needs the references
	/// that only init fills.
	/// </summary>
	public void HideView()
	{
		gameObject.SetActive (false);

		if (!inited)
			return;
		stopCaption ();
		// Puts the captions back at the top so the next scroll starts from the beginning.
		CaptionText.transform.localPosition = CaptionTextPos;
		Invoke ("HideReticle", 0.2f);
	}

	public void ShowPanel()
	{
		ControlItems.SetActive(true);

		reticle.Show ();
	}

	public void HidePanel()
	{
		ControlItems.SetActive( false );
		Invoke ("HideReticle", 0.2f);
	}

	/// <summary>
	/// Nothing is checked for null here; intro and captions are split directly, so they must be
	/// non-null.
	/// </summary>
	public void ChangeLiveHouseInfo(ContentItemVO liveHouseContent)
	{
		this.liveHouseContent = liveHouseContent;

		SingerName.text = liveHouseContent.videoTitle;
		SingerIntroduction.text = liveHouseContent.intro;
		// An intro counts as long with more than three lines (three newlines give four parts) or
		// over 40 characters; then the popup receives the full text and SingerInfo's collider is
		// enabled.
		if(liveHouseContent.intro.Split('\n').Length > 3 || liveHouseContent.intro.Length > 40)
		{
			SingerDesc.text = liveHouseContent.intro;
			more.gameObject.SetActive(true);
			showMore = true;
			SingerInfo.GetComponent<Collider>().enabled = true;

		}
		else
		{
			showMore = false;
			// With the collider disabled, SingerInfo cannot be clicked, so the popup stays closed.
			SingerInfo.GetComponent<Collider>().enabled = false;
		}
		Subtitle.text = liveHouseContent.subtitle;
		Title.text = liveHouseContent.videoTitle;

		// Each load passes its own request id (0, 1, 2) and its callback checks for the same id; a
		// texture arriving under another id is destroyed instead of shown.
		SingletonMono<GalnetixImageCacheManager>.Instance.LoadImageTextureFromCache (liveHouseContent.pic1, 0, delegate(Texture2D tex, int requestId) {
			if (requestId != 0) {
				Debug.Log("===== requestId != currentLoadImageRequestId");
				Object.Destroy(tex);
				return;
			}
			// The previous texture is destroyed before the new one is assigned, so replaced images
			// are released.
			if (adverse.texture != null) {
				Object.Destroy (adverse.texture);
			}
			if (adverse != null) {
				adverse.texture = tex;
			}
		});
		SingletonMono<GalnetixImageCacheManager>.Instance.LoadImageTextureFromCache (liveHouseContent.pic2, 1, delegate(Texture2D tex, int requestId) {
			if (requestId != 1) {
				Debug.Log("===== requestId != currentLoadImageRequestId");
				Object.Destroy(tex);
				return;
			}
			if (SingerPhoto.texture != null) {
				Object.Destroy (SingerPhoto.texture);
			}
			if (SingerPhoto != null) {
				SingerPhoto.texture = tex;
			}
		});
		SingletonMono<GalnetixImageCacheManager>.Instance.LoadImageTextureFromCache (liveHouseContent.icon, 2, delegate(Texture2D tex, int requestId) {
			if (requestId != 2) {
				Debug.Log("===== requestId != currentLoadImageRequestId");
				Object.Destroy(tex);
				return;
			}
			if (SingerIcon.texture != null) {
				Object.Destroy (SingerIcon.texture);
			}
			if (SingerIcon != null) {
				SingerIcon.texture = tex;
			}
		});
		// The texture goes on the shared material, so every renderer using that material changes
		// with it.
		if (liveHouseContent.pic3 != currentLiveBgUrl) {
			currentLiveBgUrl = liveHouseContent.pic3;
			// 背景图片
			SingletonMono<GalnetixImageCacheManager>.Instance.LoadImageTextureFromCache(liveHouseContent.pic3, 0, delegate(Texture2D tex, int requestId) {
				if (BGLSphere.sharedMaterial.mainTexture != null) {
					Object.Destroy(BGLSphere.sharedMaterial.mainTexture);
				}
				if (BGLSphere != null) {
					BGLSphere.sharedMaterial.mainTexture = tex;
				}
			});
		}
		// Status is applied last, after text and image requests are in place.
		getLiveHouseStatus (liveHouseContent);
	}

	/// <summary>
	/// Status 0 shows the countdown, 2 and 3 show captions, and 1 hides the middle info and shows
	/// the play glow; any other value only updates the status field.
	/// </summary>
	public void getLiveHouseStatus(ContentItemVO liveHouseContent)
	{
		status = liveHouseContent.liveHouseStatus;
		
		switch (status)
		{
			case 0:

				ApplicationFacade.Instance.SendNotification ("PLAY_BGM");

				MiddleInfo.SetActive (true);
				IntrodutionMask.SetActive (false);
				CaptionSmallText.gameObject.SetActive (false);
				CountDown.SetActive (true);
				btnPause.gameObject.SetActive (false);
				play_glow.gameObject.SetActive (false);
				LiveStatusText.gameObject.SetActive (false);
				break;
			case 2: // 直播间入口走进
			case 3:
				
				ApplicationFacade.Instance.SendNotification ("PLAY_BGM");
				MiddleInfo.SetActive (true);
				CountDown.SetActive (false);
				LiveStatusText.gameObject.SetActive (true);
				btnPause.gameObject.SetActive (false);
				play_glow.gameObject.SetActive (false);
				string captions = liveHouseContent.captions;
				// Example: 8 lines fit in the small text, while 9 lines switch to the scrolling
				// text with a 9-second pass.
				if (captions.Split ('\n').Count () <= CAPTION_MAX_LINES) {
					IntrodutionMask.SetActive (false);
					CaptionSmallText.gameObject.SetActive (true);
					CaptionSmallText.text = captions;
				} else {
					CaptionSmallText.gameObject.SetActive (false);
					IntrodutionMask.SetActive (true);
					CaptionText.text = captions;
					startCaption (captions.Split ('\n').Count ());
				}

				break;
			case 1://直播房间入口走出
				ApplicationFacade.Instance.SendNotification ("STOP_BGM_ANIMATION");
				MiddleInfo.SetActive (false);
				play_glow.gameObject.SetActive (true);
				LiveStatusText.gameObject.SetActive (false);
				//直播室结束，一进来也要提供回看按钮
				if (!btnPlay.gameObject.activeSelf) {
					btnPause.gameObject.SetActive (true);
				}
				break;
		}		
	}

	/// <summary>
	/// The string is shown exactly as given; formatting is left to the caller.
	/// </summary>
	public void SetCountDownTime(string t)
	{
		countDownText.text = t;
	}

	/// <summary>
	/// Unlike BtnClickPause, this leaves the pause button visible after pausing.
	/// </summary>
	public void PauseOutside()
	{
		if(OnPauseVideo != null ) OnPauseVideo();
		showPauseBtn ();

	}

	public void ResumeOutside()
	{
		if(OnPlayVideo != null ) OnPlayVideo();
		btnPlay.gameObject.SetActive(false);
		btnPause.gameObject.SetActive(true);
	}

	public void showPauseBtn()
	{
		btnPause.gameObject.SetActive (true);
		btnPlay.gameObject.SetActive (false);
	}

	/// <summary>
	/// The offset uses integer division: 9 lines give 17/8 = 2 units up, 16 lines give 24/8 = 3.
	/// The move lasts one second per line, waits 1 second, and loops forever.
	/// </summary>
	public void startCaption (int lines) {
		paneltweener = CaptionText.GetComponent<RectTransform>().DOLocalMove(CaptionTextPos + new Vector3(0, (lines + 8) / 8, 0), lines).SetAutoKill (false).SetEase (Ease.Linear).SetDelay (1).SetLoops (-1);
		Debug.Log ("CaptionTextPos: " + CaptionTextPos);
	}

	/// <summary>
	/// The tween is only paused, not killed; HideView restores the caption position separately.
	/// </summary>
	public void stopCaption()
	{
		if(paneltweener != null && paneltweener.IsPlaying())
		{
			paneltweener.Pause();
		}
	}
}
}
