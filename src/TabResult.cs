/// <summary>
/// The reply to the default-tab request: the tab to open first.
/// </summary>
public class TabResult
{
    public int code;
    public int result;
}
