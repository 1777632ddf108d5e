// Stand-in for the Unity engine's UnityEngine.Events.UnityAction, UnityEventBase and UnityEvent: a
// list of parameterless listeners, called in the order they were added.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
    }

    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> m_Calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { m_Calls.Add(call); }
    }
}
