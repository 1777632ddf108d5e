/// <summary>
/// The reply to the VIP identity request.
/// </summary>
public class ResultUserIden
{
    public int code;
    public ResultVip result;
}
