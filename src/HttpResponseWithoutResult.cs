/// <summary>
/// A backend reply with only a code and a message.
/// </summary>
public class HttpResponseWithoutResult
{
    public int code;
    public string msg;
}
