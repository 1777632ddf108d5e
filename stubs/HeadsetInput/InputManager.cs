// Stand-in for a headset vendor SDK's InputManager (only VRInput.cs reads it, on the Vive path): no
// controller is attached to this host, so the touchpad is never touched and stays at its centre.
using UnityEngine;

public static class InputManager
{
    public static class ControllerState
    {
        public static Vector2 TouchPosition { get { return Vector2.zero; } }
    }
}
