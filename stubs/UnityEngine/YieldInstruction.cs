// Stand-in for the Unity engine's UnityEngine.YieldInstruction: the base of what a coroutine yields
// to wait (WaitForSeconds, WaitForEndOfFrame, Coroutine, AsyncOperation).
namespace UnityEngine
{
    public class YieldInstruction
    {
    }
}
