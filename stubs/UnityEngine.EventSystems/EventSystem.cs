// Stand-in for the Unity engine's UnityEngine.EventSystems.EventSystem: the owner of pointer
// events (needed to make one).
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
    }
}
