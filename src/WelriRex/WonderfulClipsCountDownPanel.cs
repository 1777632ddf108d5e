/*
 * Shows a countdown to a preview item's start time on three number cells, loads the item's poster,
 * and fades the panel between half and full opacity depending on whether the gaze reticle is over
 * it. updatePreviewInfo requests the poster under a fresh request id and then calls
 * updateCountDown. updateCountDown computes the remaining seconds into the shared _leftSeconds,
 * picks the unit labels and starts one of two coroutines that count that value down. Update polls
 * IsHover, which the hover handlers wired in Awake keep current. Going back, either from the back
 * button or from the toast after a 1.5 second delay, fades to black and switches to the live
 * preview page.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using LorsaNex;
using System;

namespace WelriRex
{
	public class WonderfulClipsCountDownPanel : MonoBehaviour {

		public Action CountDownFinishCallback;
		public GameObject PreviewBack;
		public VRInteractiveItem panelButton;
		public VRInteractiveItem BtnPreviewBack;
		public Action OnBack;
		public Text previewTitle;
		public RawImage posterImage;
		public CanvasGroup panelCanvasGroup;

		public GameObject countDownPanel;
		public GameObject backPreviewToast;

		public GameObject _cell1Obj;
		public GameObject _cell2Obj;
		public GameObject _cell3Obj;

		private Text _cell1Label;
		private Text _cell2Label;
		private Text _cell3Label;

		private List<GameObject> _visualContents;
		/// <summary>
		/// Remaining whole seconds until the begin time. It is set by updateCountDown and
		/// decremented by whichever refresh coroutine is running, and each coroutine stops once it
		/// reaches zero or below.
		/// </summary>
		private long _leftSeconds;

		/// <summary>
		/// True while the reticle is over panelButton or BtnPreviewBack, because all four hover
		/// handlers in Awake write IsHover.
		/// </summary>
		public bool activeForReticle {
			get{ 
				return IsHover;
			}
		}
		private bool IsHover = false;

		private bool CurrentPanelIsAlpha;
		public bool isToast = false;
		private void Awake() {

			// The label children are found by name; if one is missing, Find returns null and
			// GetComponent throws here.
			_cell1Label = _cell1Obj.transform.Find ("Cell1Label").GetComponent<Text> ();
			_cell2Label = _cell2Obj.transform.Find ("Cell2Label").GetComponent<Text> ();
			_cell3Label = _cell3Obj.transform.Find ("Cell3Label").GetComponent<Text> ();

			this._visualContents = new List<GameObject> ();
			this._visualContents.Add (_cell1Obj);
			this._visualContents.Add (_cell2Obj);
			this._visualContents.Add (_cell3Obj);
			// The cells stay hidden until updateCountDown has filled them.
			setPanelContentVisible (false);

			BtnPreviewBack.OnClick += OnInputBack;

			panelButton.OnOver += () =>
			{
				IsHover = true;
			};

			panelButton.OnOut += () =>
			{
				IsHover = false;
			};

			BtnPreviewBack.OnOver += () =>
			{
				IsHover = true;
			};

			BtnPreviewBack.OnOut += () =>
			{
				IsHover = false;
			};

		}

	    private int currentLoadImageRequestId = 0;
		/// <summary>
		/// Ids wrap to 0 once they pass 2,000,000,000, so the increment never overflows int; the
		/// first id after a wrap is 1.
		/// </summary>
		private int GenNextLoadImageRequestId(){
			if (currentLoadImageRequestId > 2000000000)
				currentLoadImageRequestId = 0;
			currentLoadImageRequestId++;
			return currentLoadImageRequestId;
		}
		public void updatePreviewInfo(ContentItemVO data)
		{
			SingletonMono<GalnetixImageCacheManager>.Instance.LoadImageTextureFromCache (data.videoThumb, GenNextLoadImageRequestId (), (Texture2D tex, int requestId) => {
                /*
                 * if requestId != currentLoadImageRequestId delete texture;
                 */
                if(requestId != currentLoadImageRequestId){
                    // A texture that arrives for an older request, after a newer updatePreviewInfo
                    // call has taken a new id, is destroyed and not shown, so only the latest
                    // item's poster is displayed.
                    Debug.Log("===== requestId != currentLoadImageRequestId");
                    Destroy(tex);
                    return;
                }

                // IsInitTexture stays true until the first loaded texture is assigned, so the
                // RawImage's starting texture is never destroyed; each later load destroys the
                // previously loaded one.
                if(posterImage.texture != null && !IsInitTexture){
                    //Before update, you need to destroy the old texture.
                    Destroy(posterImage.texture);
                }

				if(posterImage!=null){
					posterImage.texture = tex;
                    IsInitTexture = false;
				}
			});

			previewTitle.text = TextWidth.StripLengthWithSuffix(data.videoTitle, previewTitle, 350);
			updateCountDown (data.beginTime);
		}


        bool IsInitTexture = true;

		private struct SimpleTimeOV
		{
			public int Day;
			public int Hour;
			public int Minute;
			public int Second;
		}

		public void updateCountDown(string beginTimeStr)
		{
			DateTime beginTime = Convert.ToDateTime(beginTimeStr);
			DateTime nowTime = System.DateTime.Now;

			TimeSpan ts = beginTime.Subtract(nowTime);
			// Example: 1 day 2 h 3 min 4 s gives 86400 + 7200 + 180 + 4 = 93784. Milliseconds are
			// dropped, and a begin time in the past gives a negative value, so either coroutine
			// exits without a refresh.
			this._leftSeconds = ts.Days*24*3600+ts.Hours*3600+ts.Minutes*60+ts.Seconds;
			// Both coroutines are stopped by name before one is restarted, so repeated calls never
			// leave two loops decrementing _leftSeconds.
			StopCoroutine ("refreshCountDownByMinute");
			StopCoroutine ("refreshCountDownBySecond");
			
			// With at least 24 hours left, the cells show day/hour/minute and refresh every 60 s;
			// otherwise they show hour/minute/second and refresh every second. For example, 93784
			// seconds uses the minute mode and shows 1, 2, 3.
			if(ts.Days >= 1) 
			{

                _cell1Obj.transform.Find("Cell1UnitLabel").GetComponent<Text>().text = "天";
                _cell2Obj.transform.Find("Cell2UnitLabel").GetComponent<Text>().text = "时";
                _cell3Obj.transform.Find("Cell3UnitLabel").GetComponent<Text>().text = "分";
				StartCoroutine("refreshCountDownByMinute");

			
			}
			else
			{
                _cell1Obj.transform.Find("Cell1UnitLabel").GetComponent<Text>().text = "时";
                _cell2Obj.transform.Find("Cell2UnitLabel").GetComponent<Text>().text = "分";
                _cell3Obj.transform.Find("Cell3UnitLabel").GetComponent<Text>().text = "秒";
				StartCoroutine("refreshCountDownBySecond");
			}

			setPanelContentVisible (true);

		}
		
		//refresh per minute
		private IEnumerator refreshCountDownByMinute()
		{
			while (this._leftSeconds > 0)
			{

				// The value is displayed before 60 is subtracted. The loop keeps the
				// day/hour/minute layout even after less than a day remains and ends only when
				// _leftSeconds drops to zero or below.
				SimpleTimeOV leftTime = convertFromSeconds(this._leftSeconds);


                _cell1Label.text = leftTime.Day.ToString();
                _cell2Label.text = leftTime.Hour.ToString();
                _cell3Label.text = leftTime.Minute.ToString();

				this._leftSeconds = this._leftSeconds - 60;
                yield return new WaitForSeconds(60);

			}
		}
		
		
		//refresh per second
		private IEnumerator refreshCountDownBySecond()
		{
			
			while (this._leftSeconds > 0)
			{
				// The second is subtracted before display, so the first value shown is one less
				// than the value computed in updateCountDown.
				this._leftSeconds = this._leftSeconds - 1;
				SimpleTimeOV leftTime = convertFromSeconds(this._leftSeconds);

                _cell1Label.text = leftTime.Hour.ToString();
                _cell2Label.text = leftTime.Minute.ToString();
                _cell3Label.text = leftTime.Second.ToString();

                yield return new WaitForSeconds(1);
			}
		}
		
		
		/// <summary>
		/// Example: 93784 gives Day 93784/86400 = 1, Hour 7384/3600 = 2, Minute 184/60 = 3 and
		/// Second 4.
		/// </summary>
		private SimpleTimeOV convertFromSeconds(long seconds)
		{
			SimpleTimeOV result;
			result.Day = (int)seconds/(24*3600);
			result.Hour = (int)((seconds - result.Day*24*3600) / 3600);
			result.Minute = (int)((seconds - result.Day*24*3600 - result.Hour*3600) / 60);
			result.Second = (int)((seconds - result.Day*24*3600 - result.Hour*3600 - result.Minute*60)); 
			return result;
		}

		public void ShowCountDown()
		{
			// A playing video turns the panel to the camera's heading, and anything else resets
			// its rotation; with nothing playing, the rotation is left unchanged.
			if (LorsaNexManager.CurrentPlayVideo != null) {
				if (LorsaNexManager.CurrentPlayVideo.isVideo)
					ShowToCamera ();
				else
					ResetToCamera ();
			}
			countDownPanel.SetActive(true);
		}

		protected void ShowToCamera()
		{
			Transform cameraTransform = PlatformManager.instance.getTrackingCameraTransform ();
			transform.rotation = Quaternion.identity;
			// Only the camera's yaw is applied, so the panel stays upright whatever the head's
			// pitch or roll.
			transform.Rotate (new Vector3 (0f, cameraTransform.eulerAngles.y, 0f));
		}

		protected void ResetToCamera()
		{
			transform.rotation = Quaternion.identity;
		}


		public void HideCountDown()
		{
			StopCoroutine ("refreshCountDownByMinute");
			StopCoroutine ("refreshCountDownBySecond");
			// CancelInvoke drops a pending DelayBackToPreview scheduled by ShowBackPreviewToast.
			CancelInvoke ();
			countDownPanel.SetActive (false);
		}


		public void ShowBackPreviewToast()
		{
			// Because HideCountDown cancels pending invokes, calling this again restarts the 1.5 s
			// delay rather than queueing a second navigation.
			HideCountDown ();
			isToast = true;
			backPreviewToast.SetActive (true);
			Invoke ("DelayBackToPreview", 1.5f);
		}

		public void HideBackPreviewToast()
		{
			backPreviewToast.SetActive (false);
		}

		private void DelayBackToPreview()
		{
			HideBackPreviewToast ();
			isToast = false;
			OnInputBack ();
		}

		private void setPanelContentVisible(bool isVisible)
		{
			foreach(GameObject gameObject in this._visualContents)
			{
				gameObject.SetActive(isVisible);
			}
		}

		public void OnInputBack() {
			WelriRexIntent intent = new WelriRexIntent ();
			// The page change runs only inside the fade callback, and it carries
			// PagePlayVideo.previewContentItemVO under the key "data".
			intent.PutData ("data", PagePlayVideo.previewContentItemVO);

			GalnetixScreenFadeOut.FadeBlack2Black (() => {
				WelriRexPage.ExchangePage<PageLivePreview>(intent);
			});
		}

		private void FadeOutToAlpha()
		{
			CurrentPanelIsAlpha = true;
			panelCanvasGroup.DOComplete ();//完成上一次未完成动画
			panelCanvasGroup.DOFade (0.5f, 0.3f);
			Material m =posterImage.GetComponent<RawImage>().material;
			// The poster material's _Alpha is tweened to the same value over the same 0.3 s as the
			// canvas group.
			m.DOFloat (0.5f, "_Alpha",0.3f);
		}
		
		private void FadeInFromAlpha()
		{
			CurrentPanelIsAlpha = false;
			panelCanvasGroup.DOComplete ();//完成上一次未完成动画
			panelCanvasGroup.DOFade (1f, 0.3f);
			Material m =posterImage.GetComponent<RawImage>().material;
			m.DOFloat (1.0f, "_Alpha",0.3f);

		}

		/// <summary>
		/// Update checks hover every 12th frame: currentCount climbs from 0 to 11, and on the next
		/// frame the test 11 &gt; 10 passes and resets it to 0.
		/// </summary>
		int currentCount = 0;
		int maxCount = 10;

		void Update(){

			if (currentCount > maxCount) {
				currentCount = 0;

				// CurrentPanelIsAlpha makes a fade start only when the hover state changes:
				// hovered means full opacity, not hovered means half.
				if(IsHover)
				{
					if(CurrentPanelIsAlpha)
					{
						FadeInFromAlpha();
					}
				}
				else
				{
					if(!CurrentPanelIsAlpha)
						FadeOutToAlpha();
				}
				
			} else {
				currentCount ++;
			}
		}
	}
}
