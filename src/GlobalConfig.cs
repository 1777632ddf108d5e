/// <summary>
/// Holds build-wide settings read by other classes. Const flags are fixed at compile time, while
/// the static fields can be toggled at runtime. The property getters return fixed values: one
/// platform flag is true and the others false, Platform is "20", ClientVersion is "2.7.4" and
/// ClientVersionCode is 38. UpsAndroid builds its app version string from ClientVersion.
/// </summary>
public class GlobalConfig
{
	public const string UmengKey = "YOUR_UMENG_APPKEY";
    public const string UmengChannelId = "Huawei";
    public const bool SHOW_DEBUG_LOG = false;
    public const bool SHOW_UPS_LOG = false;
    public const bool SHOW_NET_LOG = false;
    public const bool SHOW_UI_LOG = false;
    public const bool SHOW_DATA_REPORT_LOG = false;
    public const bool IS_DEBUG_MODE = false;
    /// <summary>
    /// Static rather than const, so these can be changed while the game runs.
    /// </summary>
    public static bool SIMULATE_NETWORK_FAIL = false;
    public static bool SHOW_FPS;
    public const bool SHOW_DEBUG_PANEL = false;
    public const int RETRY_TIME = 5;
    public static bool IS_FIRST_START = false;
    public const float CARD_FADE_TIME = 0.2f;
    public static bool UseSwitchStream = true;
    public static bool UseSpatialAudio = false;

    /// <summary>
    /// Unlike consts, these getters are not inlined into callers at compile time, so changing a
    /// return value here takes effect without rebuilding the code that reads them.
    /// </summary>
    public static bool ShowLivehouse { get { return true; } }
    public static bool ShowLoginView { get { return true; } }
    public static bool ShowLocalVideos { get { return true; } }
    public static bool VRMode_GazeControl { get { return false; } }
    public static bool VRPlatform_Xiaomi { get { return false; } }
    public static bool VRPlatform_Vivo { get { return false; } }
    public static bool VRPlatform_Pico { get { return false; } }
	public static bool VRPlatform_BFMJ { get { return false; } }
    public static bool VRPlatform_IDEALENS { get { return false; } }
    public static bool VRPlatform_COOCAA { get { return false; } }
	public static bool VRPlatform_HUAWEI { get { return true; } }
    public static bool UseYUV { 
        get { return false; } 
    }
    public static string Platform
    {
        get {
            return "20";
        }
    }
    internal static string UtKey = "YOUR_UT_APPKEY";

    public static string ClientVersion
    {
        get
        {
            return "2.7.4";
        }
    }
    public static int ClientVersionCode
    {
        get
        {
            return 38;
        }
    }
}
