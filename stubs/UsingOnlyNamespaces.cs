// Stand-in for the outside SDKs and libraries the code names only in a `using` line (nothing in them is
// used). A namespace reaches another assembly only with a type in it, so each holds one empty internal
// placeholder; that is enough for those lines to compile.
namespace HTC.UnityPlugin.Vive { internal static class UsingOnly { } }
namespace AVOSCloud { internal static class UsingOnly { } }
namespace OneSdk { internal static class UsingOnly { } }
namespace HttpSoft { internal static class UsingOnly { } }
namespace HaiVR { internal static class UsingOnly { } }
namespace HVR.Log { internal static class UsingOnly { } }
namespace VRShow { internal static class UsingOnly { } }
namespace idealseelib { internal static class UsingOnly { } }
namespace Beltetec.Platform.User.Api { internal static class UsingOnly { } }
namespace Framework.Core { internal static class UsingOnly { } }
namespace GalnetixDotNet { internal static class UsingOnly { } }
namespace Utils { internal static class UsingOnly { } }
namespace VRStandardAssets.Rush { internal static class UsingOnly { } }
namespace VRStandardAssets.Common { internal static class UsingOnly { } }
namespace VRStandardAssets.Menu { internal static class UsingOnly { } }
namespace VRStandardAssets.Examples { internal static class UsingOnly { } }
