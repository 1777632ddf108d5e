// Stand-in for the Huawei VR SDK's HVRCORE.Posture, written from the calls of VRInput.cs.
using UnityEngine;

namespace HVRCORE
{
    public struct Posture
    {
        public Quaternion rotation;
    }
}
