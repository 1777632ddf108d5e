// Stand-in for the SteamVR plugin's SteamVR_TrackedObject component (global), written from the calls.
// Nothing tracks it here: its transform stays where the scene puts it.
using UnityEngine;

public class SteamVR_TrackedObject : MonoBehaviour
{
    public enum EIndex
    {
    }

    public EIndex index;

    public Transform origin;
}
