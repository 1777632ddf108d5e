/*
 * Lazily builds one shared object that, when running on a device, wraps a Java debug controller
 * created from Unity's current activity and asks it whether this is a debug build and which server
 * type to use. Off device no Java object is created, so the queries fall back to fixed answers:
 * not debug, and the Release server.
 */
using UnityEngine;


namespace IVR{
    public class DebugConfig{

        private static DebugConfig mInstance;
        public static DebugConfig Instance {
            get {
                // Created on first access; every later access returns the same object.
                if(mInstance==null){
                    mInstance=new DebugConfig();
                }
                return mInstance;
            }
        }
        #region Debug 配置信息
        /// <summary>
        /// Debug.java的JNI对象
        /// </summary>
        private AndroidJavaObject mDebugJNIObject;
        /// <summary>
        /// 构造DebugConfig
        /// </summary>
        public DebugConfig() {
            if (IVRManager.Instance.IsRunDevice) {
                //获取Unity加载SDK的activity
                AndroidJavaClass acUnityUtilsClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = acUnityUtilsClass.GetStatic<AndroidJavaObject>("currentActivity");
                //Debug.java对象
                mDebugJNIObject = new AndroidJavaObject("com.nortavio.vr.debug.DebugController", currentActivity);
            }
        }

        /// <summary>
        /// 是否是Debug包
        /// </summary>
        /// <returns></returns>
        public bool IsDebug() {
            // The && short-circuits, so off device the Java object, which was never created, is
            // not touched and false is returned.
            return IVRManager.Instance.IsRunDevice && mDebugJNIObject.Interface_javaobjcall<bool>("isDebug");
        }


        /// <summary>
        /// 服务器类型
        /// </summary>
        /// <returns></returns>
        public ISDK.ServerType GetServerType() {
            if (IVRManager.Instance.IsRunDevice) {
                return (ISDK.ServerType)mDebugJNIObject.Interface_javaobjcall<int>("serverType");
            }

            return ISDK.ServerType.Release;
        }
        #endregion
    }
}
