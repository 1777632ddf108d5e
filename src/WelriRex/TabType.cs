namespace WelriRex
{
    /// <summary>
    /// The home tab the server names as the default (its int value is sent).
    /// </summary>
    public enum TabType
    {
        TAB360 = 1,
        TAB_LIVE = 2,
        TAB_CINEMA = 3,
    }
}
