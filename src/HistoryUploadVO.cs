/// <summary>
/// One watch record sent to the backend's history.
/// </summary>
public class HistoryUploadVO
{
    public string boxId;
    public int boxType;
    public string objId;
    public int objType;
    public double percent;
    public int seconds;
    public int seq;
}
