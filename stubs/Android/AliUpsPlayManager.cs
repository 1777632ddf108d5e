// Stand-in for the Android library class com.galnetix.vr.aliups.PlayManager, the stream service client
// that UpsAndroid calls through the Java bridge: requestGalnetixUrl asks the backend replacement
// (stubs/Backend, path /ups/streams) for a video's streams with the user's session token, and the
// reply, already in the shape UpsAndroid parses into UVideoInfo (streams, the user's VIP state and
// the trial terms the backend sets; for an ordinary user a paid item's streams are cut to its
// trial), is what getResult answers once isWaiting turns false. The
// backend's address is the app's Constants.GetBelteTecDomain(). Only the members the app's calls
// need are here; the others (utInit, setCcode, setAppVersion, setTokenp) answer nothing, as the
// bridge does for a member a replacement lacks. Plugged into the Java bridge at load.
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Android
{
    public static class AliUpsPlayManager
    {
        private static string s_Tokens;
        private static WWW s_Request;

        [ModuleInitializer]
        internal static void Plug()
        {
            AndroidJavaReplacements.Register("com.galnetix.vr.aliups.PlayManager", typeof(AliUpsPlayManager));
        }

        // The session token (P_sck) the backend knows the user by.
        public static void setTokens(string authTokens)
        {
            s_Tokens = authTokens;
        }

        // Starts the request; true when it was sent.
        public static bool requestGalnetixUrl(object activity, string vid)
        {
            if (string.IsNullOrEmpty(vid))
            {
                return false;
            }
            string url = Domain() + "/ups/streams?vid=" + WWW.EscapeURL(vid);
            if (!string.IsNullOrEmpty(s_Tokens))
            {
                url += "&stoken=" + WWW.EscapeURL(s_Tokens);
            }
            s_Request = new WWW(url);
            return true;
        }

        public static bool isWaiting()
        {
            return s_Request != null && !s_Request.isDone;
        }

        public static bool isError()
        {
            return s_Request == null || !string.IsNullOrEmpty(s_Request.error);
        }

        public static string getResult()
        {
            if (s_Request == null)
            {
                return "no request";
            }
            return string.IsNullOrEmpty(s_Request.error) ? s_Request.text : s_Request.error;
        }

        // The app's backend address (the library gets its host from the app).
        private static string Domain()
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type constants = assembly.GetType("Constants");
                MethodInfo get = constants == null ? null : constants.GetMethod("GetBelteTecDomain", Type.EmptyTypes);
                if (get != null)
                {
                    return (string)get.Invoke(null, null);
                }
            }
            throw new InvalidOperationException("the app's Constants.GetBelteTecDomain is not loaded");
        }
    }
}
