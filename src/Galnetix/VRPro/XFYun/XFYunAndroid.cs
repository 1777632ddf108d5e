/*
 * Wraps static methods of a Java speech helper class through Unity's Android JNI bridge. Three
 * handles are looked up lazily on first use and then cached in fields: the helper class,
 * UnityPlayer, and the current Activity taken from UnityPlayer. Every public method forwards to
 * one static Java method by name and passes back its return value unchanged. XFYunInit hands the
 * cached Activity to the Java side, so UnityPlayer must already expose a current Activity when it
 * is first called.
 */
using UnityEngine;

namespace Galnetix.VRPro.XFYun
{
    /// <summary>
    /// 适配讯飞java工具类功能
    /// </summary>
    public class XFYunAndroid
    {
        /// <summary>
        /// 应用APPId
        /// </summary>
        public const string APPID = "";
        //JAVA工具类包名
        private AndroidJavaClass _xfYunManager;
        //UnityPlayer适配对象
        private AndroidJavaClass _unityplayer;
        private AndroidJavaObject _currentActivity;

        //实例化工具类对象
        private AndroidJavaClass GetXFYunManager()
        {
            // The first call creates the JNI class handle; every later call reuses it, so the
            // wrapper methods below do not repeat the class lookup.
            if (_xfYunManager == null)
            {
                _xfYunManager = new AndroidJavaClass("com.galnetix.vr.xfyun.XFYunManager");
            }
            return _xfYunManager;
        }

        //实例化唯一适配类
        private AndroidJavaClass GetUnityplayer()
        {
            if (_unityplayer == null)
            {
                _unityplayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            }
            return _unityplayer;
        }

        //实例化当前activity适配类
        private AndroidJavaObject GetCurrentActivity()
        {
            if (_currentActivity == null)
            {
                // The static currentActivity field is read only once; later calls return this same
                // cached object.
                _currentActivity = GetUnityplayer().GetStatic<AndroidJavaObject>("currentActivity");
            }
            return _currentActivity;
        }

        //设置讯飞是否开发者模式
        public void SetAppMode(bool mode)
        {
            GetXFYunManager().CallStatic("setAppMode", mode);
        }

        //设置讯飞AppId
        public void SetAppId()
        {
            GetXFYunManager().CallStatic("setAppId", string.Empty);
        }

        //讯飞初始化
        public void XFYunInit()
        {
            // This is the only call that passes an argument taken from Unity itself, so it is the
            // one that triggers the UnityPlayer and Activity lookups.
            GetXFYunManager().CallStatic("xfyunInit", GetCurrentActivity());
        }

        //讯飞语音监听是否开始
        public bool StartListening()
        {
            // The bool comes straight from the Java method's return value; no listening state is
            // kept on the C# side.
            return GetXFYunManager().CallStatic<bool>("startListening");
        }

        //讯飞语音监听停止
        public void StopListening()
        {
            GetXFYunManager().CallStatic("stopListening");
        }


        public void CancelListening()
        {
            // CallStatic resolves the Java method by the exact string given at runtime, so these
            // names must match the Java helper character for character.
            GetXFYunManager().CallStatic("CanelListening");
        }

        //讯飞销毁实例
        public void DestroyListening()
        {
            GetXFYunManager().CallStatic("destroyListening");
        }
        //讯飞SDK销毁
        public void DestroyXFYunSDK()
        {
            GetXFYunManager().CallStatic("destroyXFYunSDK");
        }

        //是否录入中
        public bool IsWaiting()
        {
            return GetXFYunManager().CallStatic<bool>("isWaiting");
        }

        //是否出错
        public bool IsError()
        {
            return GetXFYunManager().CallStatic<bool>("isEorror");
        }

        /// <summary>
        /// Returns whatever string the Java side currently holds; this class keeps no copy between
        /// calls.
        /// </summary>
        public string GetResult()
        {
            return GetXFYunManager().CallStatic<string>("getResult");
        }

    }
}
