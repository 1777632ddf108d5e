using UnityEngine;

namespace IVR
{
/// <summary>
/// The SDK's scene component. Off the headset IsRunDevice is false, and the Java and controller
/// paths stay unused.
/// </summary>
public class IVRManager : MonoBehaviour
{
    private static IVRManager mInstance;

    /// <summary>
    /// The scene's manager; one is made when the scene has none.
    /// </summary>
    public static IVRManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new GameObject("IVRManager").AddComponent<IVRManager>();
            }
            return mInstance;
        }
    }

    public bool IsRunDevice
    {
        get
        {
            return Application.platform == RuntimePlatform.Android;
        }
    }

    void Awake()
    {
        mInstance = this;
    }
}
}
