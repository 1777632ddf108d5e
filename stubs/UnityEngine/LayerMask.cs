// Stand-in for the Unity engine's UnityEngine.LayerMask: layer names to numbers. Layers 0-5 are
// Unity's built-in ones; 8 and 9 are the per-eye layers the project renders with ("Left", "Right"),
// which its own (absent) project settings define. Any other name answers -1, as Unity does.
namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly string[] s_LayerNames =
            { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Left", "Right" };

        public static int NameToLayer(string layerName)
        {
            return layerName == null ? -1 : System.Array.IndexOf(s_LayerNames, layerName);
        }
    }
}
