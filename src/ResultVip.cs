/// <summary>
/// A user's membership id (0 for an ordinary user).
/// </summary>
public class ResultVip
{
    public int mmid;
}
