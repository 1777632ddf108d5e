// Stand-in for the Unity engine's UnityEngine.EventSystems.AbstractEventData and BaseEventData:
// the base of UI events, tied to the event system that sends them.
namespace UnityEngine.EventSystems
{
    public abstract class AbstractEventData
    {
    }

    public class BaseEventData : AbstractEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }
}
