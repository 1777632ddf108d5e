// Stand-in for the Unity engine's UnityEngine.AndroidInput: the headset's touchpad as the secondary
// touch surface; it follows the touchpad button of the host's taps and swipes (EngineHost).
namespace UnityEngine
{
    public static class AndroidInput
    {
        public static int touchCountSecondary
        {
            get { return EngineInput.s_MouseHeld || EngineInput.s_MouseUp ? 1 : 0; }
        }

        public static Touch GetSecondaryTouch(int index)
        {
            if (index != 0 || touchCountSecondary == 0)
                throw new System.ArgumentOutOfRangeException("index", "Index out of bounds.");
            Touch touch = new Touch();
            touch.position = EngineInput.s_MousePosition;
            if (EngineInput.s_MouseDown)
                touch.phase = TouchPhase.Began;
            else if (EngineInput.s_MouseUp)
                touch.phase = TouchPhase.Ended;
            else if (EngineInput.s_MousePosition.x != EngineInput.s_LastMousePosition.x || EngineInput.s_MousePosition.y != EngineInput.s_LastMousePosition.y)
                touch.phase = TouchPhase.Moved;
            else
                touch.phase = TouchPhase.Stationary;
            return touch;
        }
    }
}
