/// <summary>
/// A play-info reply: its AES-encrypted payload.
/// </summary>
public class Data
{
    public string data;
}
