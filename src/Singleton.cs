/// <summary>
/// Base of the app's single plain objects: Instance makes the object on first use and runs its
/// OnInit once.
/// </summary>
public class Singleton<T> where T : Singleton<T>, new()
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new T();
                _instance.OnInit();
            }
            return _instance;
        }
    }

    protected virtual void OnInit()
    {
    }
}

// The namespace that GlobalMonoBehaviour imports beside the global Singleton base.
namespace Singleton
{
}
