// Stand-in for the Unity engine's UnityEngine.AndroidJavaClass: a Java class seen from C#; its
// static calls and fields go to the replacement registered for the class name (see
// AndroidJavaReplacements.cs), or answer default values.
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
