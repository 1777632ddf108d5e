/// <summary>
/// Connection lifecycle states: Disconnected, Scanning, Connecting, Connected and Error.
/// </summary>
public enum ConnectionState
{
  Disconnected,
  Scanning,
  Connecting,
  Connected,
  Error,
}
