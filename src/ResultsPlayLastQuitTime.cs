/// <summary>
/// Where the user last left a video, in seconds.
/// </summary>
public class ResultsPlayLastQuitTime
{
    public int lastQuit;
}
