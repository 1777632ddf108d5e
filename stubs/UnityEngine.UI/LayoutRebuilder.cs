// Stand-in for the Unity engine's UnityEngine.UI.LayoutRebuilder: layout groups place elements in
// Unity; this stand-in has no layout groups, so a rebuild has nothing to move.
namespace UnityEngine.UI
{
    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
        }
    }
}
