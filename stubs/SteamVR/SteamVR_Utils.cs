// Stand-in for the SteamVR plugin's SteamVR_Utils (global), written from the calls: only its RigidTransform.
using UnityEngine;

public class SteamVR_Utils
{
    public struct RigidTransform
    {
        public Vector3 pos;
        public Quaternion rot;
    }
}
