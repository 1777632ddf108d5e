/// <summary>
/// Where a history entry was watched: the box (series, album) it came from, the episode, and how far.
/// </summary>
public class HistoryObject
{
    public int seq;
    public string boxId;
    public int boxType;
    public double percent;
}
