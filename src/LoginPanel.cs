/*
 * Runs a login dialog that collects a passport, a password and, when the server asks for one, a
 * captcha, then passes them with the captcha key to the OnLoginClick handler. Start hooks up the
 * buttons and the keyboard's function key. Show clears the stored values, resets and focuses the
 * inputs, hides the captcha row and opens the keyboard. The captcha row appears only through
 * setCode, fed by the caller or by the refresh button with a base64 image and its key. Every
 * submit passes through CheckInput first.
 */
using idealseelib;
using System;
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using YTapping;

public class LoginPanel: MonoBehaviour {
	public VRInteractiveItem BtnLogin;
	public VRInteractiveItem BtnClose;
	public VRInteractiveItem BtnRefreshCode;
	public YTextInput InputUserPassport;
	public YTextInput InputUserPassword;

	public RawImage mVerificationCode;
	public YTextInput InputVerification;

	public GameObject goVerification;

	/// <summary>
	/// CheckInput fills the first three on a valid submit; mCaptchaKey is set only by setCode once
	/// its image loads, and initData clears all four.
	/// </summary>
	private string mPassport;
	private string mPassword;
	private string mCapthchaCode;
	private string mCaptchaKey;

	public Action<string, string, string, string> OnLoginClick;
	public Action OnPageClose;


	private void Start()
	{
		initView();

		initData();
	}

	private void initView()
	{
		goVerification.SetActive(false);

		YKeyManager.Instance.OnKeyFunction += OnKeyFunctionClick;

		//按钮事件绑定
		BtnLogin.OnClick += OnLoginClickHandle;

		//关闭弹窗
		BtnClose.OnClick += () => {
			// With no close handler assigned, nothing happens, not even the report.
			if (OnPageClose != null) {
                OnPageClose();                

                GalnetixReportManager.ReportBeltetecAccountLogin("exit");
			}
		};

		//刷新验证码
		BtnRefreshCode.OnClick += CodeRresh;
	}

	private void OnLoginClickHandle() {

        // Reported on every attempt, including submits driven by the function key, before any
        // validation.
        GalnetixReportManager.ReportBeltetecAccountLogin("login");

        // The key sent is whatever setCode last stored, so it is null after Show until a captcha
        // image arrives.
        if (CheckInput() && OnLoginClick != null) {
			OnLoginClick(mPassport, mPassword, mCapthchaCode, mCaptchaKey);
		}
	}

	private void OnKeyFunctionClick() {
        GalnetixReportManager.ReportBeltetecAccountLogin("textinput");

        // The function key walks focus forward: passport, then password, then captcha if its row
        // is shown. From the last visible field it submits, and with no field active it does
        // nothing.
        if (InputUserPassport.isActivating) {
			InputUserPassword.ActiveInput();
		} else if (InputVerification.gameObject.activeInHierarchy && InputUserPassword.isActivating) {
			InputVerification.ActiveInput();
		} else if (!InputVerification.gameObject.activeInHierarchy && InputUserPassword.isActivating) {
			OnLoginClickHandle ();
		} else if (InputVerification.gameObject.activeInHierarchy && InputVerification.isActivating) {
			OnLoginClickHandle ();
		}
	}

	private void initData() {
		this.mPassport = null;
		this.mPassword = null;
		this.mCapthchaCode = null;
		this.mCaptchaKey = null;
	}

	private bool CheckInput() {
		string toastText = null;
		if (string.IsNullOrEmpty (InputUserPassport.text)) {
			toastText = "请输入用户名";
		} else if (string.IsNullOrEmpty (InputUserPassword.text)) {
			toastText = "请输入密码";
		} else if (goVerification.gameObject.activeSelf && string.IsNullOrEmpty (InputVerification.text)) {
			toastText = "请输入验证码";
		}

		// Only the first missing field is reported, in a two-second toast, and nothing is stored.
		if (!string.IsNullOrEmpty (toastText)) {
			GalnetixToast.Show (toastText, 2f);
			return false;
		} else {
			this.mPassport = InputUserPassport.text;
			this.mPassword = InputUserPassword.text;
			// The captcha text is copied even when its row is hidden.
			this.mCapthchaCode = InputVerification.text;

			return true;
		}
	}

	public void Show()
	{
		initData();

		InputUserPassport.ResetStatus();
		InputUserPassword.ResetStatus();
		InputVerification.ResetStatus();

		InputUserPassport.ActiveInput();
		goVerification.SetActive (false);

		YKeyManager.keyboard.Show(null);

		this.gameObject.SetActive(true);
	}

	public void Hide() {
		if (YKeyManager.keyboard != null) {
			YKeyManager.keyboard.Hide();
		}

		this.gameObject.SetActive(false);
	}

	private void Update()
	{

	}

	public void setCode(string captchaData, string captchaKey) {
		if (string.IsNullOrEmpty (captchaData) || string.IsNullOrEmpty (captchaKey)) {
			return;
		}

		// Empty data or key returns early, leaving the current image, key and row as they were.
		InputVerification.ResetStatus ();

		if (!goVerification.activeSelf) {
			goVerification.SetActive (true);
		}

		// FromBase64String throws on malformed input; LoadImage replaces the 200x200 placeholder
		// size with the image's own.
		byte[] imageData = System.Convert.FromBase64String(captchaData);  
		Texture2D tex = new Texture2D(200, 200);		
		// If decoding fails, the old texture and key stay; the old texture is destroyed only after
		// the new one has loaded.
		if (tex.LoadImage(imageData)) {
			if (mVerificationCode.texture != null) {
				Destroy (mVerificationCode.texture);
			}

			mVerificationCode.texture = tex;
			this.mCaptchaKey = captchaKey;
		}
	}

	private void CodeRresh() {
		HttpAPIManager.RefreshCaptcha((result) => {
			// An empty reply, or one whose parsed result is null, changes nothing; only the
			// failure callback shows a toast.
			if (string.IsNullOrEmpty(result)) {
				return;
			}

			String resultFromServerDecode = HttpAPIManager.DesDecryptFromServer(result);

			HttpResponseWithResult<ResultsCaptcha> json = LitJson.JsonMapper.ToObject<HttpResponseWithResult<ResultsCaptcha>>(resultFromServerDecode);

			if(json.result != null) {
				setCode(json.result.captchaData, json.result.captchaKey);
			}

		}, (result) => {
			GalnetixToast.Show("获取验证码失败", 2f);
		});
	}
}
