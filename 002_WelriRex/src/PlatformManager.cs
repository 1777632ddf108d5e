using UnityEngine;

/// <summary>
/// Holds the adapter of the platform the app runs on, made on first use: on an Android headset
/// the adapter of the platform GlobalConfig names (Huawei), on any other player the plain one.
/// </summary>
public static class PlatformManager
{
    private static VRPlatformAdapter _instance;

    public static VRPlatformAdapter instance
    {
        get
        {
            // A destroyed adapter compares equal to null, so a new one is made.
            if (_instance == null)
            {
                GameObject go = new GameObject("PlatformManager");
                if (!Application.isEditor && Application.platform == RuntimePlatform.Android && GlobalConfig.VRPlatform_HUAWEI)
                {
                    _instance = go.AddComponent<VRHuaweiAdapter>();
                }
                else
                {
                    _instance = go.AddComponent<VRPlatformAdapter>();
                }
            }
            return _instance;
        }
    }
}
