// Stand-in for the Unity engine's UnityEngine.UI.Scrollbar: handle size and position, each from 0
// to 1; with more than one step the position snaps to the nearest step, as in Unity.
using System;

namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
        [SerializeField] private float m_Value;
        [SerializeField] private float m_Size = 0.2f;
        [SerializeField] private int m_NumberOfSteps;

        public float value
        {
            get
            {
                if (m_NumberOfSteps > 1)
                    return (float)Math.Round(m_Value * (m_NumberOfSteps - 1)) / (m_NumberOfSteps - 1);
                return m_Value;
            }
            set { m_Value = Mathf.Clamp01(value); }
        }

        public float size { get { return m_Size; } set { m_Size = Mathf.Clamp01(value); } }

        public int numberOfSteps
        {
            get { return m_NumberOfSteps; }
            set { m_NumberOfSteps = value < 0 ? 0 : (value > 11 ? 11 : value); }
        }
    }
}
