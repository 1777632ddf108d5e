/// <summary>
/// The empty notice EmpityPanel.SwitchHistoryLocalEmpity shows: 1 history, 2 local videos.
/// </summary>
public static class GalnetixEmpityType
{
    public const int HISTORY = 1;
    public const int LOCAL = 2;
}
