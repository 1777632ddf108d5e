// Stand-in for the Unity engine's UnityEngine.Behaviour: a component that can be enabled and
// disabled; for a MonoBehaviour that sends OnEnable/OnDisable.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                MonoBehaviour behaviour = this as MonoBehaviour;
                if (behaviour != null)
                    EngineHost.EnabledChanged(behaviour);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && m_GameObject != null && !m_Destroyed && m_GameObject.activeInHierarchy; }
        }
    }
}
