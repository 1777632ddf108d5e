/*
 * Another gaze control panel built on AbstractControlPanel, with the same name-based binding,
 * click wiring and hover-manager registration as the standalone panel. Button handlers report
 * through ReportkoovrGazeVR, but only when a listener is attached. Awake loads no sprites, and no
 * hover flags are kept, so ShowView on an open panel just returns. A separate trigger object,
 * m_showUICollider, hides the reticle when gaze leaves it. ShowControlForGaze places the panel at
 * a fixed tilt and height and turns the trigger off, and HideView turns it back on only when
 * LorsaNexManager.PLAY_SCENE is set. PauseOutside and ResumeOutside change playback and the
 * play/pause icons without sending a report.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using LorsaNex;

namespace WelriRex {
	public class Gaze360Panel : AbstractControlPanel
	{
		public VRInteractiveItem btnPlay;
		public VRInteractiveItem btnPause;
		public VRInteractiveItem btnStop;
		public VRInteractiveItem btnLast;
		public VRInteractiveItem btnNext;
		public VRInteractiveItem seekBarItem;
		public VRInteractiveItem controlPanelBackground;

		public Text textTimeFlow;
		public Text textDuration;
		public Text textTitle;
        public Text textCurrentPos;

        public GameObject currentPos;
		/// <summary>
		/// Not looked up in Awake, so it must be set before Start, which subscribes to its
		/// VRInteractiveItem.OnOut.
		/// </summary>
		public GameObject m_showUICollider;
		public Slider seekBar;
		public Slider volumeBar;

		/// <summary>
		/// Video length in seconds. SeekClick, UpdateSeek and ComputeCurrentByPercent all scale by
		/// it.
		/// </summary>
		public int duration ;
		private float seekPercent = 0;
		
		private List<VRInteractiveItem> buttons = new List<VRInteractiveItem>();
		private List<Sprite> btnHoverImages = new List<Sprite>();
		private List<Sprite> btnUnhoverImages = new List<Sprite>();
		
		private GalnetixReticle reticle;
		public Action OnPlayVideo;
		public Action OnPauseVideo;
		public Action OnStopVideo;
		public Action OnNextVideo;
		public Action OnLastVideo;
		
		protected override void Awake()  
		{
			btnPlay = transform.Find("btnPlay").GetComponent<VRInteractiveItem>();
			btnPause = transform.Find("btnPause").GetComponent<VRInteractiveItem>();
			btnStop = transform.Find("btnStop").GetComponent<VRInteractiveItem>();
			btnLast = transform.Find("btnLast").GetComponent<VRInteractiveItem>();
			btnNext = transform.Find("btnNext").GetComponent<VRInteractiveItem>();
			controlPanelBackground = transform.Find("controlPanelBackground").GetComponent<VRInteractiveItem>();

			textTimeFlow = transform.Find("textTimeFlow").GetComponent<Text>();
			textDuration = transform.Find("textDuration").GetComponent<Text>();
			textTitle = transform.Find("textTitle").GetComponent<Text>();
			textCurrentPos = transform.Find("currentPos").Find("textCurrentPos").GetComponent<Text>();
			currentPos = transform.Find("currentPos").gameObject;
			seekBarItem = transform.Find("seekBar").GetComponent<VRInteractiveItem>();
			seekBar = transform.Find("seekBar").GetComponent<Slider>();
			volumeBar = transform.Find("volumeBar").GetComponent<Slider>();

			// Order is play, pause, stop, last, next. OnEnable and OnDisable register and remove
			// hover events for exactly these five.
			buttons.Add(btnPlay); buttons.Add(btnPause); buttons.Add(btnStop);  buttons.Add(btnLast);  buttons.Add(btnNext);
			
			reticle = FindObjectOfType<GalnetixReticle>() as GalnetixReticle;
		}

		protected override void Start () 
		{
			btnPlay.OnClick += BtnClickPlay;		
			btnPause.OnClick += BtnClickPause;
			btnStop.OnClick += BtnClickStop;
			btnLast.OnClick += BtnClickLast;
			btnNext.OnClick += BtnClickNext;
			seekBarItem.OnClick += SeekClick;
			// Subscribed once here, so the handler stays attached while the trigger object is
			// toggled on and off.
			m_showUICollider.GetComponent<VRInteractiveItem>().OnOut += OnColliderOut;
		}
		
		/// <summary>
		/// Gaze leaving the trigger object hides the reticle.
		/// </summary>
		void OnColliderOut() {
			reticle.Hide();
		}
		
		private int flowSeconds;
		
		
		
		public override void SeekClick() 
		{
			// Fraction to milliseconds. For example, 0.5 of 90 s seeks to 45000 ms.
			LorsaNexManager.movieCtrl.SeekTo((int)(seekPercent * duration * 1000));
			GalnetixReportManager.ReportkoovrGazeVR("seek");
		}
		
		public override void StartSeekUpdate() 
		{
			// Polls right away and then every 0.5 s until StopSeekUpdate cancels it by name.
			InvokeRepeating("UpdateSeek", 0f, 0.5f);
		}
		
		public override void StopSeekUpdate()
		{
			CancelInvoke("UpdateSeek");
		}
		
		protected override void UpdateSeek() 
		{
			// Milliseconds to whole seconds by integer division, so 4999 ms gives 4.
			flowSeconds = LorsaNexManager.movieCtrl.GetSeekPosition ()/1000;
			
			if (flowSeconds < 0)
			{
				return;
			}
			seekBar.value = (float)flowSeconds/(float)duration;
			textTimeFlow.text = CommonUtils.formatTime(flowSeconds);
		}
		
		public override void ResetPanelState()
		{
			btnPlay.gameObject.SetActive(false);
			btnPause.gameObject.SetActive(true);
		}
		
		/// <summary>
		/// Meant for callers outside the panel. It does what a pause click does, but sends no
		/// report.
		/// </summary>
		public override void PauseOutside()
		{
			if (OnPauseVideo != null) 
				OnPauseVideo ();
			btnPlay.gameObject.SetActive(true);
			btnPause.gameObject.SetActive(false);
		}
		
		/// <summary>
		/// Mirror of PauseOutside for resuming, also without a report.
		/// </summary>
		public override void ResumeOutside()
		{
			if (OnPlayVideo != null) 
				OnPlayVideo ();
			btnPlay.gameObject.SetActive(false);
			btnPause.gameObject.SetActive(true);
		}
		
		protected override void BtnClickPlay ()
		{
			// The report is sent only when a listener exists, but the icons swap either way.
			if (OnPlayVideo != null) {
				OnPlayVideo ();
				GalnetixReportManager.ReportkoovrGazeVR("play");
			}
			btnPlay.gameObject.SetActive(false);
			btnPause.gameObject.SetActive(true);
		}
		
		protected override void BtnClickPause ()
		{
			if (OnPauseVideo != null) {
				OnPauseVideo ();
				GalnetixReportManager.ReportkoovrGazeVR("pause");
			}
			btnPlay.gameObject.SetActive(true);
			btnPause.gameObject.SetActive(false);
		}
		
		/// <summary>
		/// Stop changes no icons and reports only when a listener is attached.
		/// </summary>
		protected override void BtnClickStop ()
		{
			if (OnStopVideo != null) {
				OnStopVideo ();
				GalnetixReportManager.ReportkoovrGazeVR("quit");
			}
			
		}
		
		protected override void BtnClickLast() 
		{
			if (OnLastVideo != null) {
				OnLastVideo ();
				GalnetixReportManager.ReportkoovrGazeVR("previous");
			}
		}
		
		protected override void BtnClickNext() 
		{
			if (OnNextVideo != null) {
				OnNextVideo ();
				GalnetixReportManager.ReportkoovrGazeVR("next");
			}
			
		}
		
		public override void SetTitle(string t)
		{
			textTitle.text = t;
		}
		
		public override void SetDuration ( int seconds)
		{
			duration = seconds;
			textDuration.text = CommonUtils.formatTime (seconds);
		}
		
		public override void SetTitleAndDuration (string t, int seconds)
		{
			SetTitle (t);
			SetDuration (seconds);
		}
		
		/// <summary>
		/// Cancels a pending auto-hide. An open panel simply stays open. A closed one is placed 4
		/// units ahead of the camera, and the reticle is shown.
		/// </summary>
		public override void ShowView()
		{
			CancelInvoke("HideView");
			if (this.gameObject.activeSelf) 
				return;
			Transform camera = PlatformManager.instance.getTrackingCameraTransform();
            ShowControl(transform.parent, camera.position + camera.forward * 4, transform.localScale, camera.eulerAngles);
			reticle.Show();
			GalnetixReportManager.ReportkoovrGazeVR("active");

		}
		
		public override void HideReticle()
		{
			reticle.Hide();
		}
		
		protected override void ShowControl (Transform parent, Vector3 pos, Vector3 localScale, Vector3 angle)
		{
			this.gameObject.SetActive(true);
			this.transform.SetParent (parent);
			// Unlike the standalone panel, this places the panel 0.2 units below the target point.
			this.transform.position = pos - Vector3.up*0.2f;
			this.transform.localScale = localScale;
			this.transform.rotation = Quaternion.identity;
			// After the reset to identity, transform.rotation.z is 0, so the panel takes the
			// camera's pitch and yaw with no roll.
			this.transform.Rotate (new Vector3 (angle.x, angle.y, transform.rotation.z));
        }

		/// <summary>
		/// Places the panel on the horizontal ring around the viewer instead of straight along the
		/// gaze. It is pitched 30°, turned to the camera's yaw, 2.4 units out and at a fixed height
		/// of −0.2. The trigger object is turned off while the panel is open.
		/// </summary>
		public override void ShowControlForGaze() {
			CancelInvoke("HideView");
			
			Transform camera = PlatformManager.instance.getTrackingCameraTransform();
			Vector3 curAngle = camera.eulerAngles;
			
			Vector3 origAngle = transform.eulerAngles;
			transform.eulerAngles = new Vector3(30, curAngle.y, 0);
			Vector3 forward = camera.forward;
			// Drops the vertical part before normalizing. For example, forward (0.6, −0.8, 0)
			// becomes (1, 0, 0), so the panel lands 2.4 units along x. Looking straight up or down
			// gives a zero vector, which puts the panel at the camera's x and z.
			Vector3 temp = Vector3.Normalize(new Vector3(forward.x, 0, forward.z)) ;
			transform.position = new Vector3(camera.position.x + temp.x * 2.4f, -0.2f, camera.position.z + temp.z * 2.4f);
            gameObject.SetActive(true);	
			m_showUICollider.SetActive(false);
			reticle.Show();
			GalnetixReportManager.ReportkoovrGazeVR("active");
		}
		
		public override void HideView()
		{
			Invoke ("HideReticle", 0.2f);
			this.gameObject.SetActive(false);
			// The trigger object returns only in the play scene, so gazing at it elsewhere cannot
			// reopen the panel.
			if (LorsaNexManager.PLAY_SCENE) {
				m_showUICollider.SetActive (true);
			}
		}
		
		protected override string ComputeCurrentByPercent (float percent)
		{
			// For example, 0.25 of 240 s gives 60 s, truncated to a whole second.
			float flowS = duration * percent;
			return CommonUtils.formatTime ((int)flowS);
		}
		
		protected override void OnEnable()
		{
			// These registrations are repeated on every activation and removed in OnDisable, so
			// each active period holds one set.
			SingletonMono<SliderHoverManager>.Instance.RegisterSliderHoverEvent(seekBar.gameObject, sliderHoverCallBack,sliderUnhoverCallBack);
			
			SingletonMono<PanelHoverManager>.Instance.RegisterPanelHoverEvent(controlPanelBackground.gameObject, ControlPanelHoverCallBack, ControlPanelUnhoverCallBack, controlPanelBackground.gameObject.name);

			foreach(VRInteractiveItem button in buttons)
				SingletonMono<PanelHoverManager>.Instance.RegisterPanelHoverEvent(button.gameObject, ButtonHoverCallBack, ButtonUnhoverCallBack, button.gameObject.name);
		}
		
		protected override void OnDisable ()
		{
			SingletonMono<SliderHoverManager>.Instance.RemoveSliderHoverEvent(seekBar.gameObject);
			
			SingletonMono<PanelHoverManager>.Instance.RemovePanelHoverEvent(controlPanelBackground.gameObject);
			
			foreach(VRInteractiveItem button in buttons)
				SingletonMono<PanelHoverManager>.Instance.RemovePanelHoverEvent(button.gameObject);
		}
		
		
		
		protected override void sliderHoverCallBack (float percent)
		{
			seekPercent = percent;
			currentPos.SetActive (true);
			textCurrentPos.text = ComputeCurrentByPercent (percent);
			float width = seekBar.GetComponent<RectTransform>().rect.width;
			Vector3 temp = currentPos.transform.localPosition;
			// Maps the fraction onto the slider's width around its centre. For example, width 300
			// at 0.2 gives x = 60 − 150 = −90.
			currentPos.transform.localPosition = new Vector3 (width * percent - width / 2, temp.y, temp.z);
			CancelInvoke ("HideView");
		}
		
		protected override void sliderUnhoverCallBack ()
		{
            currentPos.SetActive (false);
		}
		
		protected override void ControlPanelHoverCallBack(string name)
		{
			CancelInvoke ("HideView");
		}
		
		protected override void ControlPanelUnhoverCallBack(string name)
		{
			// Leaving the background closes the panel after 2 s unless a hover callback cancels it
			// first.
			Invoke("HideView", 2.0f);
		}
		
		protected override void ButtonHoverCallBack(string name)
		{
			// Button hover only stops the countdown. Button unhover does nothing, so closing
			// depends on the background's unhover.
			CancelInvoke ("HideView");
		}
		
		protected override void ButtonUnhoverCallBack(string name)
		{
		}

		/// <summary>
		/// Shows the trigger only in the play scene, the same condition HideView uses.
		/// </summary>
		public void ShowUICollider() {
			if (LorsaNexManager.PLAY_SCENE) {
				m_showUICollider.SetActive (true);
			}
		}

		public void HideUICollider() {
			m_showUICollider.SetActive (false);
		}

	}


}
