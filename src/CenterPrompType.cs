/// <summary>
/// Five prompt kinds, Normal through Temprature, numbered from zero.
/// </summary>
public enum CenterPrompType
{
  Normal,
  Immediate,
  Battery,
  TelePhone,
  Temprature,
}
