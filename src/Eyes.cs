/// <summary>
/// Eye identifiers; Left and Right are indices 0 and 1, Count equals their number, and Center sits
/// outside them at -1.
/// </summary>
public enum Eyes
{
  Center = -1,
  Left = 0,
  Right = 1,
  Count = 2,
}
