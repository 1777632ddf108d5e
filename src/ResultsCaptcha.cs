/// <summary>
/// A captcha: its key and its image (base64 PNG).
/// </summary>
public class ResultsCaptcha
{
    public string captchaKey;
    public string captchaData;
}
