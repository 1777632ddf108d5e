// Stand-in for the Unity engine's UnityEngine.WaitForSeconds: a coroutine yielding it resumes once
// that much (scaled, virtual) time has passed.
namespace UnityEngine
{
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }
}
