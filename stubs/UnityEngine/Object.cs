// Stand-in for the Unity engine's UnityEngine.Object (the engine is the host and isn't rebuilt).
namespace UnityEngine
{
    public class Object { public string name { get; set; } }
    public class Component : Object { }
    public class Behaviour : Component { public bool enabled { get; set; } = true; }
    public class MonoBehaviour : Behaviour { }
    public class GameObject : Object { }
    public class Transform : Component { }
    public class RectTransform : Transform { }
}
