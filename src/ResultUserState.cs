/// <summary>
/// The reply to the session check.
/// </summary>
public class ResultUserState
{
    public int code;
}
