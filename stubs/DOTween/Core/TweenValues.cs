// Part of the DOTween stand-in (namespace DG.Tweening.Core): how the tweened value types move between
// a start and an end value.
using UnityEngine;

namespace DG.Tweening.Core
{
    internal static class TweenValues
    {
        internal static float Float(float from, float to, float t)
        {
            return from + (to - from) * t;
        }

        internal static Color Color(Color from, Color to, float t)
        {
            return new Color(Float(from.r, to.r, t), Float(from.g, to.g, t), Float(from.b, to.b, t), Float(from.a, to.a, t));
        }

        internal static Vector3 Vector3(Vector3 from, Vector3 to, float t)
        {
            return new Vector3(Float(from.x, to.x, t), Float(from.y, to.y, t), Float(from.z, to.z, t));
        }

        internal static float Snap(float value, bool snapping)
        {
            return snapping ? (float)System.Math.Round(value) : value;
        }
    }
}
