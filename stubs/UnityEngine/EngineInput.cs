// Part of the Unity engine stand-in: the input state that Input reads, set one step a frame from
// what the host said the user does (EngineHost.Tap, Swipe, Back).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class EngineInput
    {
        private const float SwipePixels = 100f;

        private static readonly Queue<Action> s_Steps = new Queue<Action>();
        internal static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
        internal static bool s_MouseHeld;
        internal static bool s_MouseDown;
        internal static bool s_MouseUp;
        internal static Vector3 s_MousePosition = Center;
        internal static Vector3 s_LastMousePosition = Center;

        private static Vector3 Center
        {
            get { return new Vector3(Screen.width / 2f, Screen.height / 2f, 0f); }
        }

        internal static void NextFrame()
        {
            s_Down.Clear();
            s_Up.Clear();
            s_MouseDown = false;
            s_MouseUp = false;
            s_LastMousePosition = s_MousePosition;
            if (s_Steps.Count > 0)
                s_Steps.Dequeue()();
        }

        private static void Press()
        {
            s_MouseHeld = true;
            s_MouseDown = true;
        }

        private static void Release()
        {
            s_MouseHeld = false;
            s_MouseUp = true;
        }

        internal static void Tap()
        {
            s_Steps.Enqueue(() =>
            {
                s_MousePosition = s_LastMousePosition = Center;
                Press();
            });
            s_Steps.Enqueue(Release);
        }

        internal static void Swipe(string direction)
        {
            Vector3 move;
            switch ((direction ?? string.Empty).Trim().ToLowerInvariant())
            {
                case "left": move = new Vector3(-SwipePixels, 0f, 0f); break;
                case "right": move = new Vector3(SwipePixels, 0f, 0f); break;
                case "up": move = new Vector3(0f, SwipePixels, 0f); break;
                case "down": move = new Vector3(0f, -SwipePixels, 0f); break;
                default: throw new ArgumentException("swipe direction must be left, right, up or down: " + direction);
            }
            s_Steps.Enqueue(() =>
            {
                s_MousePosition = s_LastMousePosition = Center;
                Press();
            });
            s_Steps.Enqueue(() =>
            {
                s_MousePosition = Center + move;
                Release();
            });
        }

        internal static void Key(KeyCode key)
        {
            s_Steps.Enqueue(() =>
            {
                s_Held.Add(key);
                s_Down.Add(key);
            });
            s_Steps.Enqueue(() =>
            {
                s_Held.Remove(key);
                s_Up.Add(key);
            });
        }

        internal static void Reset()
        {
            s_Steps.Clear();
            s_Held.Clear();
            s_Down.Clear();
            s_Up.Clear();
            s_MouseHeld = s_MouseDown = s_MouseUp = false;
            s_MousePosition = s_LastMousePosition = Center;
        }
    }
}
