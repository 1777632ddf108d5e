/// <summary>
/// The reply to the video-by-id request.
/// </summary>
public class SingleVideoResult
{
    public ContentItemVO result;
}
