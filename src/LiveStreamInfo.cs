/// <summary>
/// The reply to the live stream request: the stream's address.
/// </summary>
public class LiveStreamInfo
{
    public class StreamData
    {
        public string stream;
    }

    public StreamData data;
}
