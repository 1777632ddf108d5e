/*
 * Extension methods that call a Java method on an AndroidJavaObject only when the object exists
 * and no argument is null; otherwise they log the method name and skip the call.
 */
using UnityEngine;

namespace IVR
{
/// <summary>
/// 安卓调用Java时使用此类调用
/// </summary>

public static class UnityExtensionMethods {
    /// <summary>
    /// 接口调用
    /// </summary>
    /// <typeparam name="ReturnType">返回数据类型</typeparam>
    /// <param name="sCallmethodname">接口名</param>
    /// <param name="paras">参数</param>
    /// <returns>结果</returns>
    public static ReturnType Interface_javaobjcall<ReturnType>(this AndroidJavaObject javaObj, string sCallmethodname, params object[] paras) {
        // When the call is skipped the caller gets default(ReturnType), e.g. false for bool and 0
        // for int.
        ReturnType ret = default(ReturnType);

        //因为本状态类有时会被回调传值，传进来的值如果为null就不可以访问java中的函数
        bool isNull = false;
        foreach (object para in paras) {
            // One null argument is enough to skip the call, and the log message then names only
            // the method.
            if (para == null)
            {
                isNull = true;
                break;
            }
        }
        //如果 java对象不为空且输入参数不为空才执行java中的函数
        if (javaObj != null && !isNull)
        {
            ret = javaObj.Call<ReturnType>(sCallmethodname, paras);
        }
        else {
            Debug.Log("javaObj is null =>" + sCallmethodname);
        }
        return ret;
    }
    /// <summary>
    /// 接口调用
    /// </summary>
    /// <param name="sCallmethodname">接口名</param>
    /// <param name="paras">参数</param>
    public static void Interface_javaobjcall(this AndroidJavaObject javaObj, string sCallmethodname, params object[] paras) {
        //因为本状态类有时会被回调传值，传进来的值如果为null就不可以访问java中的函数
        bool isNull = false;
        foreach (object para in paras) {
            if (para == null)
            {
                isNull = true;
                break;
            }
        }
        //如果 java对象不为空且输入参数不为空才执行java中的函数
        if (javaObj != null && !isNull)
        {
            javaObj.Call(sCallmethodname, paras);
        }
        else {
            Debug.Log("javaObj is null =>" + sCallmethodname);
        }
    }
}
}
