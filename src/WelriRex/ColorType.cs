/*
 * Arrow tints: Normal is translucent black, None is almost clear black, and Slided is opaque light
 * blue.
 */
using UnityEngine;

namespace WelriRex
{
    public class ColorType
    {
        public static readonly Color Normal = new Color(0f, 0f, 0f, 0.6f);
        public static readonly Color Slided = new Color(0.21875f, 0.703f, 0.984f, 1f);
        public static readonly Color None = new Color(0f, 0f, 0f, 0.1f);
    }
}
