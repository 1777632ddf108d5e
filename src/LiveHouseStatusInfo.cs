/// <summary>
/// The reply to a live-house report: the concert's current status.
/// </summary>
public class LiveHouseStatusInfo
{
    public class Result
    {
        public int status;
    }

    public Result result;
}
