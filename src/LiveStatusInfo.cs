/// <summary>
/// The reply to a live status report: the live show's current status.
/// </summary>
public class LiveStatusInfo
{
    public class Result
    {
        public int liveStatus;
    }

    public Result result;
}
