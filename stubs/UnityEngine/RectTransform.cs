// Stand-in for the Unity engine's UnityEngine.RectTransform: the Transform of a UI object, with a
// size around its pivot (anchors kept together, so the size is sizeDelta).
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        // Unity's size for a new UI object.
        private Vector2 m_SizeDelta = new Vector2(100f, 100f);
        private Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        internal RectTransform()
        {
        }

        public enum Axis
        {
            /// <summary>
            /// Unity's Axis also has Vertical = 1. This stub names only Horizontal, so
            /// SetSizeWithCurrentAnchors reaches its vertical branch only for a value cast from 1.
            /// </summary>
            Horizontal = 0
        }

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }

        public Rect rect
        {
            get { return new Rect(-m_Pivot.x * m_SizeDelta.x, -m_Pivot.y * m_SizeDelta.y, m_SizeDelta.x, m_SizeDelta.y); }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal)
                m_SizeDelta = new Vector2(size, m_SizeDelta.y);
            else
                m_SizeDelta = new Vector2(m_SizeDelta.x, size);
        }

        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            if (fourCornersArray == null || fourCornersArray.Length < 4)
            {
                Debug.LogError("Calling GetWorldCorners with an array that is null or has less than 4 elements.");
                return;
            }
            Rect r = rect;
            float xMin = -m_Pivot.x * m_SizeDelta.x, yMin = -m_Pivot.y * m_SizeDelta.y;
            fourCornersArray[0] = TransformPoint(new Vector3(xMin, yMin, 0f));
            fourCornersArray[1] = TransformPoint(new Vector3(xMin, yMin + r.height, 0f));
            fourCornersArray[2] = TransformPoint(new Vector3(xMin + r.width, yMin + r.height, 0f));
            fourCornersArray[3] = TransformPoint(new Vector3(xMin + r.width, yMin, 0f));
        }

        internal void CopyRectFrom(RectTransform other)
        {
            m_SizeDelta = other.m_SizeDelta;
            m_Pivot = other.m_Pivot;
        }
    }
}
