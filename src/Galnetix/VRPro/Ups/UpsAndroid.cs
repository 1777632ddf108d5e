/*
 * Resolves a video id into playback info through a Java class reached via Unity's Android bridge.
 * The constructor sends the app version and ccode and then calls utInit with the current activity,
 * so every new instance repeats that setup. RequestGalnetixUrl copies both tokens from
 * HttpAPIManager to the Java side and starts the Java request. A coroutine then polls isWaiting
 * until the request is done or the limit is reached. On success, the Java result string is parsed
 * as JSON into UVideoInfo for the success callback. Start failures, Java errors, timeouts and
 * parse failures all reach the error callback as a text message.
 */
using LitJson;
using System;
using System.Collections;
using UnityEngine;

namespace Galnetix.VRPro.Ups
{
    public class UpsAndroid
    {
        public const string APPKEY = "YOUR_UPS_APPKEY";
        public const string HOST = "https://ups.video.example";
        public const string CCODE = "YOUR_UPS_CCODE";
        /// <summary>
        /// These three handles are looked up lazily by their getters and cached per instance; null
        /// means not yet looked up.
        /// </summary>
        private AndroidJavaClass _playManager; //初始化为null
        private AndroidJavaClass _unityplayer; //初始化为null
        private AndroidJavaObject _currentActivity; //初始化为null

        public UpsAndroid()
        {
            // With ClientVersion "2.7.4", the Java side receives "v2.7.4".
            SetAppVersion("v" + GlobalConfig.ClientVersion);
            SetCcode(CCODE);
            // Version and ccode are already set on the Java side when utInit runs.
            UtInit();
        }

        private AndroidJavaClass GetPlayManager()
        {
            if (_playManager == null)
            {
                _playManager = new AndroidJavaClass("com.galnetix.vr.aliups.PlayManager");
            }
            return _playManager;
        }

        private AndroidJavaClass GetUnityplayer()
        {
            if (_unityplayer == null)
            {
                _unityplayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            }
            return _unityplayer;
        }

        private AndroidJavaObject GetCurrentActivity()
        {
            if (_currentActivity == null)
            {
                // Read once and cached, so later calls reuse the same activity object.
                _currentActivity = GetUnityplayer().GetStatic<AndroidJavaObject>("currentActivity");
            }
            return _currentActivity;
        }

        public void UtInit()
        {
            GetPlayManager().CallStatic("utInit", GetCurrentActivity());
        }

        public void SetAppkey(string appkey)
        {
            GetPlayManager().CallStatic("setAppkey", appkey);
        }

        public void SetHost(string host)
        {
            GetPlayManager().CallStatic("setHost", host);
        }

        public void SetCcode(string ccode)
        {
            GetPlayManager().CallStatic("setCcode", ccode);
        }

        public void SetCookie(string cCookie)
        {
            GetPlayManager().CallStatic("setCookie", cCookie);
        }

        public void SetTokens(string authTokens)
        {
            GetPlayManager().CallStatic("setTokens", authTokens);
        }

        public void SetTokenp(string authTokenp)
        {
            GetPlayManager().CallStatic("setTokenp", authTokenp);
        }

        public void SetAppVersion(string appversion)
        {
            GetPlayManager().CallStatic("setAppVersion", appversion);
        }

        public void InitPlayManager()
        {
            GetPlayManager().CallStatic("initPlayManager");
        }

        public string GetResult()
        {
            string ret = GetPlayManager().CallStatic<string>("getResult");
            return ret;
        }

        public string GetCurrentVid()
        {
            string ret = GetPlayManager().CallStatic<string>("getCurrentVid");
            return ret;
        }

        public bool IsError()
        {
            bool ret = GetPlayManager().CallStatic<bool>("isError");
            return ret;
        }

        public bool IsWaiting()
        {
            bool ret = GetPlayManager().CallStatic<bool>("isWaiting");
            return ret;
        }

        public void RequestGalnetixUrl(string vid, UpsCallback callback, UpsErrorCallback errorCallback)
        {
            string dsToken = HttpAPIManager.GetStoken();
            string ptoken = HttpAPIManager.GetPtoken();
            // Tokens are pushed before the request call so the Java request starts with them.
            SetTokenp(ptoken);
            SetTokens(dsToken);
            // True means the Java side accepted the request and polling starts; false skips
            // polling and goes straight to the error callback.
            var errorCode = GetPlayManager().CallStatic<bool>("requestGalnetixUrl", GetCurrentActivity(), vid);
            if(errorCode == true)
            {
                // This class is not a component, so it relies on AsyncTask to run the polling
                // coroutine.
                AsyncTask.StartCoroutineEx(RequestGalnetixUrlCoroutine(delegate (string callbackResult)
                {
                    try
                    {
                        // Only JsonException is turned into an error callback; any other exception
                        // thrown during parsing or inside callback propagates out of the
                        // coroutine.
                        UVideoInfo videoInfo = JsonMapper.ToObject<UVideoInfo>(callbackResult);
                        callback(videoInfo);
                    }
                    catch (JsonException)
                    {
                        Debug.LogError("RequestGalnetixUrlCoroutine json parse error");
                        errorCallback("json parse error");
                    }
                }, errorCallback));
            }
            else
            {
                Debug.LogError("Ups RequestGalnetixUrl return false");
                errorCallback("RequestGalnetixUrl return false");
            }
        }

        private IEnumerator RequestGalnetixUrlCoroutine(Action<string> callback, UpsErrorCallback errorCallback)
        {
            bool finish = false;
            int times = 0;
            // Polls every 0.2 seconds up to 60 times, so it gives up after about 12 seconds. The
            // first check happens only after the first wait.
            while (!finish && times < 60)
            {
                yield return new WaitForSeconds(0.2f);
                times++;
                // finish comes from the latest poll, so a request that completes on the 60th check
                // still counts as finished.
                finish = !IsWaiting();
            }
            yield return null;
            if (finish)
            {
                if (IsError())
                {
                    Debug.LogError("RequestGalnetixUrlCoroutine IsError");
                    // On a Java error, the raw result string is passed to the error callback as
                    // the message.
                    errorCallback(GetResult());
                }
                else
                {
                    string result = GetResult();
                    callback(result);
                }
            }
            else
            {
                Debug.LogError("RequestGalnetixUrlCoroutine time out");
                errorCallback("RequestGalnetixUrl time out");
            }
        }
    }
}
