// Stand-in for the Unity engine's UnityEngine.CustomYieldInstruction: a coroutine yielding it waits
// every frame while keepWaiting is true (WWW is one).
using System.Collections;

namespace UnityEngine
{
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }
}
