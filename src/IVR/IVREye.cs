using UnityEngine;

namespace IVR
{
/// <summary>
/// Marks a camera as the left or right eye of the rig.
/// </summary>
public class IVREye : MonoBehaviour
{
    public EyeType m_EyeType;
}
}
