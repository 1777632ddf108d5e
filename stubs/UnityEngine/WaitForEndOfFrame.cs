// Stand-in for the Unity engine's UnityEngine.WaitForEndOfFrame: a coroutine yielding it resumes at
// the end of the frame, after LateUpdate.
namespace UnityEngine
{
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
