// Stand-in for the Unity engine's UnityEngine.UI.Selectable: the base of interactive UI controls.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
    }
}
