using UnityEngine;

/// <summary>
/// Holds the adapter of the platform the app is built for, made on first use: the adapter of the
/// headset GlobalConfig names (Huawei), else the plain one.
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
                if (GlobalConfig.VRPlatform_HUAWEI)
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
