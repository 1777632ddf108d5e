// Stand-in for the Unity engine's UnityEngine.Input: keys, the mouse button 0 (the headset's
// touchpad button, also the "Fire1" button) and its position, as the host's taps, swipes and back
// key set them frame by frame (EngineHost, EngineInput). "Cancel" is Escape; the "Horizontal" and
// "Vertical" axes follow the arrow and WASD keys, "Mouse X"/"Mouse Y" the pointer's movement.
namespace UnityEngine
{
    public static class Input
    {
        public static bool GetKey(KeyCode key)
        {
            return EngineInput.s_Held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return EngineInput.s_Down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return EngineInput.s_Up.Contains(key);
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && EngineInput.s_MouseHeld;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && EngineInput.s_MouseDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && EngineInput.s_MouseUp;
        }

        public static bool GetButtonDown(string buttonName)
        {
            if (buttonName == "Fire1")
                return EngineInput.s_MouseDown;
            return buttonName == "Cancel" && GetKeyDown(KeyCode.Escape);
        }

        public static bool GetButtonUp(string buttonName)
        {
            if (buttonName == "Fire1")
                return EngineInput.s_MouseUp;
            return buttonName == "Cancel" && GetKeyUp(KeyCode.Escape);
        }

        public static float GetAxis(string axisName)
        {
            switch (axisName)
            {
                case "Horizontal":
                    return Axis(KeyCode.RightArrow, KeyCode.D) - Axis(KeyCode.LeftArrow, KeyCode.A);
                case "Vertical":
                    return Axis(KeyCode.UpArrow, KeyCode.W) - Axis(KeyCode.DownArrow, KeyCode.S);
                case "Mouse X":
                    return (EngineInput.s_MousePosition.x - EngineInput.s_LastMousePosition.x) * 0.1f;
                case "Mouse Y":
                    return (EngineInput.s_MousePosition.y - EngineInput.s_LastMousePosition.y) * 0.1f;
                default:
                    return 0f;
            }
        }

        private static float Axis(KeyCode key, KeyCode other)
        {
            return GetKey(key) || GetKey(other) ? 1f : 0f;
        }

        public static Vector3 mousePosition
        {
            get { return EngineInput.s_MousePosition; }
        }
    }
}
