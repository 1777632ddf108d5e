/// <summary>
/// The backend's clock, in Unix seconds.
/// </summary>
public class SystemTime
{
    public int seconds;
}
