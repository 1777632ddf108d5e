// Stand-in for the Unity engine's UnityEngine.EventSystems.PointerEventData: a pointer's movement
// and scrolling since the last frame.
namespace UnityEngine.EventSystems
{
    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public Vector2 delta { get; set; }

        public Vector2 scrollDelta { get; set; }

        public bool IsPointerMoving() { return delta.sqrMagnitude > 0f; }

        public bool IsScrolling() { return scrollDelta.sqrMagnitude > 0f; }
    }
}
