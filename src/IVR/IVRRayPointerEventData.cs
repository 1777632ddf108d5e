using UnityEngine.EventSystems;

namespace IVR
{
/// <summary>
/// Pointer event of a gaze or controller ray; IVRToolUtil treats it as always moving.
/// </summary>
public class IVRRayPointerEventData : PointerEventData
{
    public IVRRayPointerEventData(EventSystem eventSystem) : base(eventSystem)
    {
    }
}
}
