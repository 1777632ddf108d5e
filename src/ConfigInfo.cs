/// <summary>
/// The start-up JSON configuration (no member of it is read).
/// </summary>
public class ConfigInfo
{
}
