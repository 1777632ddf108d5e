/// <summary>
/// The result of a sign-in: the user, or a captcha the next attempt must answer.
/// </summary>
public class ResultsLoginInfo
{
    public UserObject user;
    public string captchaKey;
    public string captchaData;
}
