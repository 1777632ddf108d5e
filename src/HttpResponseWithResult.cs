/// <summary>
/// A backend reply with a code, a message and a result (filled by LitJson).
/// </summary>
public class HttpResponseWithResult<T>
{
    public int code;
    public string msg;
    public T result;
    public string entryVideoID;
}
