using UnityEngine;

namespace IVR
{
/// <summary>
/// One eye's pose relative to the rig root.
/// </summary>
public struct IVRPose
{
    public Vector3 position;
    public Quaternion orientation;
}
}
