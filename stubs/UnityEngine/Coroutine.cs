// Stand-in for the Unity engine's UnityEngine.Coroutine: a running coroutine. EngineHost resumes it
// when what it waits for is done; another coroutine may yield it to wait for its end.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal string m_MethodName;
        // The routine and the nested routines it yielded, innermost on top.
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal int m_WaitFrame;
        internal float m_WaitUntil;
        internal bool m_Done;

        internal Coroutine()
        {
        }
    }
}
