// Stand-in for the Unity engine's UnityEngine.AsyncOperation: work that finishes on a later frame;
// a coroutine yielding it waits until isDone.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        private readonly int m_DoneFrame;

        internal AsyncOperation()
        {
            m_DoneFrame = Time.frameCount + 1;
        }

        public bool isDone
        {
            get { return Time.frameCount >= m_DoneFrame; }
        }
    }
}
