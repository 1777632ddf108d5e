/// <summary>
/// The reply to the background-music request: the music file's URL.
/// </summary>
public class BGMResult
{
    public string result;
}
