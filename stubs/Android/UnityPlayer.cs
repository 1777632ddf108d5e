// Stand-in for the Android host's Java class com.unity3d.player.UnityPlayer, as the app reaches it
// through the Java bridge: its static field currentActivity is the activity that hosts the player
// (see UnityPlayerActivity.cs). Plugged into the Java bridge at load.
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Android
{
    public static class UnityPlayer
    {
        public static readonly UnityPlayerActivity currentActivity = new UnityPlayerActivity();

        [ModuleInitializer]
        internal static void Plug()
        {
            AndroidJavaReplacements.Register("com.unity3d.player.UnityPlayer", typeof(UnityPlayer));
        }
    }
}
