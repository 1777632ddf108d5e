/// <summary>
/// Called when a sign-in fails, with the reply code and message and, when the backend asks for one,
/// a captcha key and its base64 image.
/// </summary>
public delegate void LoginFail(int code, string msg, string captchaKey, string captchaData);
