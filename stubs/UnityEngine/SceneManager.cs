// Stand-in for the Unity engine's UnityEngine.SceneManagement namespace: the code names it only in a
// `using` line. A namespace reaches another assembly only with a type in it, hence this placeholder.
namespace UnityEngine.SceneManagement
{
    internal static class SceneManager
    {
    }
}
