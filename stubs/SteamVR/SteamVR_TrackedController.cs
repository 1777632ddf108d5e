// Stand-in for the SteamVR plugin's SteamVR_TrackedController component (global), written from the
// calls of ViveInput.cs. ClickedEventArgs/ClickedEventHandler are the project's own. No controller is
// attached to this host, so none of its events is raised.
using UnityEngine;

public class SteamVR_TrackedController : MonoBehaviour
{
    public event ClickedEventHandler MenuButtonClicked;
    public event ClickedEventHandler MenuButtonUnclicked;
    public event ClickedEventHandler TriggerClicked;
    public event ClickedEventHandler TriggerUnclicked;
    public event ClickedEventHandler PadClicked;
    public event ClickedEventHandler PadUnclicked;
    public event ClickedEventHandler PadTouched;
    public event ClickedEventHandler PadUntouched;
    public event ClickedEventHandler Gripped;
    public event ClickedEventHandler Ungripped;
}
