/*
 * Gaze-driven video control panel. Awake binds every child widget by its object name and loads a
 * normal and a hover sprite for each of the five buttons. Start wires the button clicks to
 * handlers, and each handler calls an optional Action and sends a report. OnEnable registers hover
 * callbacks with the slider and panel hover managers, and OnDisable removes them, so the
 * registrations exist only while the panel is active. The hover callbacks set flags and start or
 * cancel a delayed HideView, and ShowView reads those flags to decide whether a repeated call
 * hides the panel. The seek bar is polled through InvokeRepeating between StartSeekUpdate and
 * StopSeekUpdate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using LorsaNex;

namespace WelriRex{
/// <summary>
/// Gaze-driven playback panel. It toggles itself active, auto-hides after the gaze leaves and
/// reports each action through GalnetixReportManager.
/// </summary>
public class ControlPlayPanel : MonoBehaviour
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
	public Slider seekBar;
	public Slider volumeBar;

	/// <summary>
	/// Length of the video in seconds. SeekClick uses it to convert to milliseconds, and UpdateSeek
	/// uses it to turn the position into a slider fraction.
	/// </summary>
	public int duration ;
	/// <summary>
	/// Last gaze fraction (0 to 1) reported by the slider hover callback. SeekClick seeks to this
	/// fraction.
	/// </summary>
	private float seekPercent = 0;
	
	/// <summary>
	/// The three lists are parallel: index i in buttons matches index i in both sprite lists,
	/// because Awake fills them in the same order.
	/// </summary>
	private List<VRInteractiveItem> buttons = new List<VRInteractiveItem>();
	private List<Sprite> btnHoverImages = new List<Sprite>();
	private List<Sprite> btnUnhoverImages = new List<Sprite>();
	/// <summary>
	/// These flags are read only by ShowView. If any of them is true, a repeated ShowView leaves
	/// the panel open.
	/// </summary>
	private bool        panelReticleHover = false;
	private bool        playButtonReticleHover = false;
	private bool        pauseButtonReticleHover = false;
	private bool        sliderReticleHover = false;

	private GalnetixReticle reticle;
	public Action OnPlayVideo;
	public Action OnPauseVideo;
	public Action OnStopVideo;
	public Action OnNextVideo;
	public Action OnLastVideo;

	private void Awake()  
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
		// Every lookup here goes by child name, so renaming a child in the hierarchy makes Find
		// return null and the GetComponent call throw.
		textCurrentPos = transform.Find("currentPos").Find("textCurrentPos").GetComponent<Text>();;
		currentPos = transform.Find("currentPos").gameObject;

		seekBarItem = transform.Find("seekBar").GetComponent<VRInteractiveItem>();
		seekBar = transform.Find("seekBar").GetComponent<Slider>();
		volumeBar = transform.Find("volumeBar").GetComponent<Slider>();

		buttons.Add(btnPlay); buttons.Add(btnPause); buttons.Add(btnStop);  buttons.Add(btnLast);  buttons.Add(btnNext);
		for (int i=0; i<buttons.Count; i++)
		{
			// Sprite paths come from the button object names. For example, btnPlay loads
			// Pictures/ControlBar/btnPlay and Pictures/ControlBar/btnPlay_hover. A missing asset
			// adds null, which keeps the indexes aligned.
			btnUnhoverImages.Add (Resources.Load("Pictures/ControlBar/" + buttons[i].gameObject.name, typeof(Sprite)) as Sprite);
			btnHoverImages.Add (Resources.Load("Pictures/ControlBar/" + buttons[i].gameObject.name + "_hover", typeof(Sprite)) as Sprite);
		}
		reticle = FindObjectOfType<GalnetixReticle>() as GalnetixReticle;
	}

	private int flowSeconds;
	private void Start () 
	{
		// Runs after Awake, so the button references are already bound. Subscribing here means
		// each handler is added once per component lifetime, not once per activation.
		btnPlay.OnClick += BtnClickPlay;		
		btnPause.OnClick += BtnClickPause;
		btnStop.OnClick += BtnClickStop;
		btnLast.OnClick += BtnClickLast;
		btnNext.OnClick += BtnClickNext;
		seekBarItem.OnClick += SeekClick;
	}

		
	public void SeekClick() 
	{
		// Converts the fraction into milliseconds. For example, seekPercent 0.25 and duration 200
		// give 0.25 × 200 × 1000 = 50000 ms.
		LorsaNexManager.movieCtrl.SeekTo((int)(seekPercent * duration * 1000));
		GalnetixReportManager.ReportkoovrGaze4Gear("seek");
	}

	public void StartSeekUpdate() 
	{
		// Polls immediately and then every 0.5 s until CancelInvoke with the same method name.
		// Calling it twice without stopping schedules two polls.
		InvokeRepeating("UpdateSeek", 0f, 0.5f);
	}

	public void StopSeekUpdate()
	{
		CancelInvoke("UpdateSeek");
	}

	void UpdateSeek() 
	{
		// The player reports milliseconds, and integer division truncates, so 1999 ms shows as 1
		// s.
		flowSeconds = LorsaNexManager.movieCtrl.GetSeekPosition ()/1000;
		if (flowSeconds < 0)
		{
			return;
		}
		// For example, 30 s of a 120 s video puts the slider at 0.25.
		seekBar.value = (float)flowSeconds/(float)duration;
		textTimeFlow.text = CommonUtils.formatTime(flowSeconds);
	}

	private void BtnClickPlay ()
	{
		// The listener is optional, but this panel reports the action either way.
		if (OnPlayVideo != null) 
			OnPlayVideo ();
		// Only one of play and pause is visible at a time, and each click swaps them.
		btnPlay.gameObject.SetActive(false);
		btnPause.gameObject.SetActive(true);
		GalnetixReportManager.ReportkoovrGaze4Gear("play");
	}

	private void BtnClickPause()
	{
		if (OnPauseVideo != null) 
			OnPauseVideo ();
		btnPlay.gameObject.SetActive(true);
		btnPause.gameObject.SetActive(false);
		GalnetixReportManager.ReportkoovrGaze4Gear("pause");
	}

	private void BtnClickStop ()
	{
		if (OnStopVideo != null) 
			OnStopVideo ();
		GalnetixReportManager.ReportkoovrGaze4Gear("quit");
	}

	private void BtnClickLast() 
	{
		if (OnLastVideo != null)
			OnLastVideo();
		GalnetixReportManager.ReportkoovrGaze4Gear("previous");
	}

	private void BtnClickNext() 
	{
		if (OnNextVideo != null)
			OnNextVideo();
		GalnetixReportManager.ReportkoovrGaze4Gear("next");
	}

	public void SetTitle(string t)
	{
		textTitle.text = t;
	}

	public void SetDuration ( int seconds)
	{
		duration = seconds;
		textDuration.text = CommonUtils.formatTime (seconds);
	}

	public void SetTitleAndDuration (string t, int seconds)
	{
		SetTitle (t);
		SetDuration (seconds);
	}

	/// <summary>
	/// Shows the pause button, which is the state used while a video plays.
	/// </summary>
	public void ResetPanelState()
	{
		btnPlay.gameObject.SetActive(false);
		btnPause.gameObject.SetActive(true);
	}

	/// <summary>
	/// Acts as a toggle. It first cancels any pending auto-hide. If the panel is already open and
	/// nothing is hovered, it hides right away. If something is hovered, it returns without
	/// scheduling a new hide. A closed panel is placed 4 units ahead of the camera, and the reticle
	/// is shown.
	/// </summary>
	public void ShowView()
	{
		CancelInvoke("HideView");
		if (this.gameObject.activeSelf)  {
			if (!panelReticleHover && !sliderReticleHover && !playButtonReticleHover && !pauseButtonReticleHover)
				HideView();
			return;
		}
		Transform camera = PlatformManager.instance.getTrackingCameraTransform();
		ShowControl(transform.parent, camera.position + camera.forward * 4, transform.localScale, camera.eulerAngles);
		reticle.Show();
		GalnetixReportManager.ReportkoovrGaze4Gear("active");

	}
	public void HideReticle()
	{
		reticle.Hide();
	}

	/// <summary>
	/// Resets rotation to identity before applying the camera's Euler angles, so earlier rotations
	/// don't add up. The panel sits 0.2 units above the given point.
	/// </summary>
	private void ShowControl (Transform parent, Vector3 pos, Vector3 localScale, Vector3 angle)
	{
		this.gameObject.SetActive(true);
		this.transform.SetParent (parent);
		this.transform.position = pos + Vector3.up*0.2f;
		this.transform.localScale = localScale;
		this.transform.rotation = Quaternion.identity;
		this.transform.Rotate (new Vector3 (angle.x, angle.y, angle.z));
	}

	public void HideView()
	{
		// Hides the reticle 0.2 s later rather than at once.
		Invoke ("HideReticle", 0.2f);
		this.gameObject.SetActive(false);
	}

	private string ComputeCurrentByPercent (float percent)
	{
		// For example, duration 200 at percent 0.5 gives 100 s. The int cast drops any fraction.
		float flowS = duration * percent;
		return CommonUtils.formatTime ((int)flowS);
	}

	/// <summary>
	/// HideView deactivates the object, so these registrations run again each time the panel is
	/// shown, paired with the removals in OnDisable.
	/// </summary>
	void OnEnable()
	{
		(SingletonMono<SliderHoverManager>.Instance).RegisterSliderHoverEvent(seekBar.gameObject, sliderHoverCallBack, sliderUnhoverCallBack);
		(SingletonMono<PanelHoverManager>.Instance).RegisterPanelHoverEvent(controlPanelBackground.gameObject, ControlPanelHoverCallBack, ControlPanelUnhoverCallBack, controlPanelBackground.gameObject.name);
		foreach(VRInteractiveItem button in buttons)
			(SingletonMono<PanelHoverManager>.Instance).RegisterPanelHoverEvent(button.gameObject, ButtonHoverCallBack, ButtonUnhoverCallBack, button.gameObject.name);
	}

	void OnDisable ()
	{
		(SingletonMono<SliderHoverManager>.Instance).RemoveSliderHoverEvent(seekBar.gameObject);
		(SingletonMono<PanelHoverManager>.Instance).RemovePanelHoverEvent(controlPanelBackground.gameObject);
		foreach(VRInteractiveItem button in buttons)
			(SingletonMono<PanelHoverManager>.Instance).RemovePanelHoverEvent(button.gameObject);
	}

	/// <summary>
	/// Moves the position label along the slider by mapping 0 to 1 onto −width/2 to +width/2. For
	/// example, width 400 at 0.75 gives x = 300 − 200 = 100.
	/// </summary>
	private void sliderHoverCallBack (float percent)
	{
		seekPercent = percent;
		currentPos.SetActive (true);
		textCurrentPos.text = ComputeCurrentByPercent (percent);
		float width = seekBar.GetComponent<RectTransform>().rect.width;
		Vector3 temp = currentPos.transform.localPosition;
		currentPos.transform.localPosition = new Vector3 (width * percent - width / 2, temp.y, temp.z);
		CancelInvoke ("HideView");
		sliderReticleHover = true;
	}

	private void sliderUnhoverCallBack ()
	{
		currentPos.SetActive (false);
		sliderReticleHover = false;
	}

	private void ControlPanelHoverCallBack(string name)
	{
		CancelInvoke ("HideView");
		panelReticleHover = true;
	}

	private void ControlPanelUnhoverCallBack(string name)
	{
		// Leaving the background starts a 2 s countdown to HideView. Any later hover callback
		// cancels it.
		Invoke("HideView", 2.0f);
		panelReticleHover = false;
	}

	private void ButtonHoverCallBack(string name)
	{
		CancelInvoke ("HideView");
		// Finds the button by object name, then applies the hover sprite at the matching index.
		for (int i=0; i<buttons.Count; i++)
		{
			if (buttons[i].gameObject.name == name)
			{
				buttons[i].GetComponent<Image>().overrideSprite = btnHoverImages[i];
			}
		}
		// Only play and pause have flags. Hovering the other buttons cancels the hide timer, but
		// ShowView cannot see it.
		if (name == "btnPlay")
			playButtonReticleHover = true;
		if (name == "btnPause")
			pauseButtonReticleHover = true;
	}

	/// <summary>
	/// Restores the normal sprite but schedules no hide. Closing after a button hover relies on the
	/// background's unhover.
	/// </summary>
	private void ButtonUnhoverCallBack(string name)
	{
		for (int i=0; i<buttons.Count; i++)
		{
			if (buttons[i].gameObject.name == name)
			{
				buttons[i].GetComponent<Image>().overrideSprite = btnUnhoverImages[i];
			}
		}
		if (name == "btnPlay")
			playButtonReticleHover = false;
		if (name == "btnPause")
			pauseButtonReticleHover = false;
	}
	
}

}
