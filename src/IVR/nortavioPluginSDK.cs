/*
 * Links the app to a store backend and to account data kept on Android. ISDK is a lazily created
 * singleton, and its constructor runs ISDKAndroidHelper.ISDK_Init. That call builds the Java
 * adapter that the other helper calls use, and when the adapter reports a stored login it copies
 * the stored user and profile into the shared ISDKProperty. Request methods stash their arguments
 * in fields; PostToServer then builds a WWWForm for the message type and hands it, with the
 * handler, to ISDKPoster. GetPostUrl maps the same type to an endpoint under the chosen server,
 * and ISDKCallback fans results out to registered listeners.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace IVR
{
public static class ISDKAndroidHelper
{
    /// <summary>
    /// Positions passed as ints to the Java GetInfo call, MOBILE being 0 and PAYINFO 7, so
    /// reordering would fetch the wrong fields.
    /// </summary>
    private enum INFO_INDEX : int
    {
        MOBILE = 0,
        EMAIL,
        NAME,
        USER_ID,
        PHOTO,
        BIG_PHOTO,
        ADDRESS,
        PAYINFO
    }
    /// <summary>
    /// Positions passed to GetUser, from USER_ID at 0 to COOKIE at 3.
    /// </summary>
    private enum USER_INDEX : int
    {
        USER_ID = 0,
        USERNAME,
        PASSWORD,
        COOKIE
    }

    /// <summary>
    /// Set by ISDK_Init; the other methods use adapter and rely on ISDK_Init having run first, as
    /// ISDK's constructor arranges.
    /// </summary>
    private static AndroidJavaObject activity = null;
    private static AndroidJavaClass javaVrActivityClass = null;
    private static AndroidJavaObject adapter = null;

    public static void ISDK_Init(ISDKProperty property)
    {
        javaVrActivityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        activity = javaVrActivityClass.GetStatic<AndroidJavaObject>("currentActivity");
        adapter = new AndroidJavaObject("com.nortavio.vr.isdk.ISDKPropertyAdapter", activity);
        // Fields are copied only when InitISDK returns true; otherwise property is left untouched,
        // including IsLogin.
        if (adapter.Interface_javaobjcall<bool>("InitISDK"))
        {
            property.IsLogin = true;

            property.ColumnID = adapter.Interface_javaobjcall<string>("GetUser", (int)USER_INDEX.USER_ID);
            property.Username = adapter.Interface_javaobjcall<string>("GetUser", (int)USER_INDEX.USERNAME);
            property.Password = adapter.Interface_javaobjcall<string>("GetUser", (int)USER_INDEX.PASSWORD);
            property.Cookie = adapter.Interface_javaobjcall<string>("GetUser", (int)USER_INDEX.COOKIE);

            property.UserInfo.Mobile = adapter.Interface_javaobjcall<string>("GetInfo", (int)INFO_INDEX.MOBILE);
            property.UserInfo.Email = adapter.Interface_javaobjcall<string>("GetInfo", (int)INFO_INDEX.EMAIL);
            property.UserInfo.Name = adapter.Interface_javaobjcall<string>("GetInfo", (int)INFO_INDEX.NAME);
            property.UserInfo.UserID = adapter.Interface_javaobjcall<string>("GetInfo", (int)INFO_INDEX.USER_ID);
            property.UserInfo.Photo = adapter.Interface_javaobjcall<string>("GetInfo", (int)INFO_INDEX.PHOTO);
            property.UserInfo.BigPhoto = adapter.Interface_javaobjcall<string>("GetInfo", (int)INFO_INDEX.BIG_PHOTO);
            property.UserInfo.Address = adapter.Interface_javaobjcall<string>("GetInfo", (int)INFO_INDEX.ADDRESS);
            property.UserInfo.AlipayUserID = adapter.Interface_javaobjcall<string>("GetInfo", (int)INFO_INDEX.PAYINFO);
        }
    }

    public static void ISDK_UpdateCookie(ISDKProperty property)
    {
        // An empty ColumnID means no stored row yet, so the user is inserted; otherwise the stored
        // row is updated.
        if (string.IsNullOrEmpty(property.ColumnID))
        {
            object[] user = new object[3] { property.Username, property.Password, property.Cookie };
            int columnID = adapter.Interface_javaobjcall<int>("SetUser", user);
            // Only a positive id returned by SetUser counts as success.
            if (columnID > 0)
            {
                // For example, SetUser returning 7 sets ColumnID to "7", which leads the nine-item
                // info array, and SetInfo must return 7 as well or a warning is logged.
                property.ColumnID = columnID.ToString();
                object[] info = new object[9] {property.ColumnID,
                                                property.UserInfo.Mobile,
                                                property.UserInfo.Email,
                                                property.UserInfo.Name,
                                                property.UserInfo.UserID,
                                                property.UserInfo.Photo,
                                                property.UserInfo.BigPhoto,
                                                property.UserInfo.Address,
                                                property.UserInfo.AlipayUserID };
                if (adapter.Interface_javaobjcall<int>("SetInfo", info) != columnID)
                {
                    Debug.LogWarning("Could not save user info!");
                }
            }
            else
            {
                Debug.LogWarning("Could not save user cookie!");
            }
        }
        else // Update 
        {
            // A failed cookie update is only logged; the info update still runs.
            if (!adapter.Interface_javaobjcall<bool>("UpdateCookie", property.Cookie))
            {
                Debug.LogWarning("Could not update user cookie!");
            }
            // Unlike the insert path, the update sends eight items without ColumnID.
            object[] info = new object[8] {property.UserInfo.Mobile,
                                            property.UserInfo.Email,
                                            property.UserInfo.Name,
                                            property.UserInfo.UserID,
                                            property.UserInfo.Photo,
                                            property.UserInfo.BigPhoto,
                                            property.UserInfo.Address,
                                            property.UserInfo.AlipayUserID };
            if (!adapter.Interface_javaobjcall<bool>("UpdateInfo", info))
            {
                Debug.LogWarning("Could not update user info!");
            }
        }
    }

    public static void DeleteUser()
    {
        // Failure is only logged; the in-memory property is not touched here.
        if (!adapter.Interface_javaobjcall<bool>("DeleteUser"))
        {
            Debug.LogError("can't delate user login info!");
        }
    }

    public static string GetDeviceID()
    {
        string device = adapter.Interface_javaobjcall<string>("getDeviceID");
        // A null or empty id from the adapter falls back to Unity's
        // SystemInfo.deviceUniqueIdentifier.
        if (string.IsNullOrEmpty(device))
        {
            device = SystemInfo.deviceUniqueIdentifier;
        }

        return device;
    }

}





/// <summary>
/// Plain data record for one store application with no methods; GetOnlineAppList returns a list of
/// these.
/// </summary>
public class ISDKAppItem
{
    // list
    public string AppID;
    public string AppName;
    public string LogoURL;
    public string EName;
    public int AppType;
    public int PublistDate;
    public int DownloadCount;
    public int Price;
    public int Ownship;
    // detail info
    public string DeveloperID;
    public string DeveloperName;
    public string Subject;
    public string Content;
    public string Volumn;
    public string ValidDevx;
    public string Version;
    public string VersionNO;
    public string Package;
    public string[] ScreenShots;
    public int HasInappPay;
    public int Comfortable;
    public int Weight;
    public string SourceLocation;
    // local
    public string Index;
    public string OrderName;
    public int InstallDate;
    public int LastUpdateDate;

}

/// <summary>
/// Singleton front end for store and account requests: each request method records its inputs on
/// this instance and posts through PostToServer, so none of them returns a result directly.
/// </summary>
public class ISDK {

    //post to server type
    public enum PostMsgType
    {
        PMT_LOGIN = 0,
        PMT_LOGOUT,
        PMT_VERIFY_LOGIN,
        PMT_REFRESH_APP_LIST,
        PMT_APP_INFO,
        PMT_BUY_APP,
        PMT_APP_DOWNLOAD,
        PMT_PAYINFO,
        PMT_APP_CHECK
    };

    public enum ApplicationType
    {
        All = 0,
        Game,
        App,
        Video
    }

    //server type
    public enum ServerType
    {
        Release = 0,
        Debug_Inside,
        Debug_Outside,
    }

    //instance
    private static ISDK m_Instance = null;

    //user info
    private ISDKProperty m_Property = null;

    //handler
    private ISDKHandler m_Handler = null;

    //members
    private string m_AppID = string.Empty;
    /// <summary>
    /// Holds the payment password from the latest BuyApp call for PostToServer to read.
    /// </summary>
    private string m_PayPassword = string.Empty;

    //device id, will get when init
    private string m_DeviceID = null;

    /// <summary>
    /// First access runs the constructor, which performs Android initialisation and the device id
    /// lookup.
    /// </summary>
    public static ISDK Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new ISDK();
            }
            return m_Instance;
        }
    }

    //debug type
    public ServerType serverType;

    public ISDK()
    {
        m_Property = new ISDKProperty();
        m_Handler = new ISDKHandler();
        // Handler and ISDK share one property object, so whatever the handler records there is
        // what IsLogin, GetAccountInfo and the other getters return.
        m_Handler.Property = m_Property;

        m_AppID = string.Empty;
        m_PayPassword = string.Empty;
        // Init must come before GetDeviceID, which uses the adapter that Init creates.
        ISDKAndroidHelper.ISDK_Init(m_Property);
        m_DeviceID = ISDKAndroidHelper.GetDeviceID();
    }

    public string DeviceID
    {
        get
        {
            return m_DeviceID;
        }
    }

    //set the server ip
    public void SetServerType(ServerType type)
    {
        // serverType defaults to Release, enum value 0, when never set; GetPostUrl reads it on
        // each call.
        serverType = type;
    }


    //login -username:email or phone number -passwd:user password
    public void DoLogin(string username, string passwd)
    {
        // Credentials are written after Reuse and before the post, because PostToServer reads them
        // from m_Property when building the form.
        m_Property.Reuse();
        m_Property.Username = username;
        m_Property.Password = passwd;

        PostToServer(ISDK.PostMsgType.PMT_LOGIN, "");
    }

    //logout
    public void DoLogout()
    {
        // The logout form is built from the current username before DeleteUser and Reuse run.
        PostToServer(ISDK.PostMsgType.PMT_LOGOUT, "");
        ISDKAndroidHelper.DeleteUser();
        m_Property.Reuse();
    }

    //verify user has login
    public void DoVerifyLogin()
    {
        PostToServer(ISDK.PostMsgType.PMT_VERIFY_LOGIN, "");
    }

    //get the app id info list
    public void RefreshAppList()
    {
        PostToServer(ISDK.PostMsgType.PMT_REFRESH_APP_LIST, "");
    }

    //get the app id info list by application type
    public void RefreshAppList(ApplicationType type)
    {
        int index = (int)type;
        // All sends an empty parameter so the form omits app_type; other types send their enum
        // value, e.g. Video as "3".
        if (type == ApplicationType.All)
        {

            PostToServer(ISDK.PostMsgType.PMT_REFRESH_APP_LIST, "");
        }
        else
        {
            PostToServer(ISDK.PostMsgType.PMT_REFRESH_APP_LIST, index.ToString());
        }
    }


    //request a app info in server
    public void RequestAppInfo(string appID)
    {
        // Stored in a shared field that PostToServer reads; a later request overwrites it.
        this.m_AppID = appID;
        PostToServer(ISDK.PostMsgType.PMT_APP_INFO, "");
    }

    public void CheckAppInfo(string appID)
    {
        this.m_AppID = appID;
        PostToServer(ISDK.PostMsgType.PMT_APP_CHECK, "");
    }

    //buy a application
    public void BuyApp(string appID, string password)
    {
        this.m_AppID = appID;
        this.m_PayPassword = password;
        PostToServer(ISDK.PostMsgType.PMT_BUY_APP, "");
    }

    //request the download url for apk
    public void RequestAppDownloadUrl(string appID)
    {
        this.m_AppID = appID;
        PostToServer(ISDK.PostMsgType.PMT_APP_DOWNLOAD, "");
    }

    //get user payinfo
    public void RequestUserPayInfo( )
    {
        PostToServer(ISDK.PostMsgType.PMT_PAYINFO, "");
    }









    //get user info
    public ISDKUserInfo GetAccountInfo()
    {
        return m_Property.UserInfo;
    }

    //get login status
    public bool IsLogin()
    {
        return m_Property.IsLogin;
    }

    //get Online app list
    public List<ISDKAppItem> GetOnlineAppList()
    {
        return m_Property.OnlineAppList;
    }

    //get apk download uri
    public string GetAppDownloadUrl()
    {
        return m_Property.DownloadUri;
    }

    //get post url
    public string GetPostUrl(PostMsgType eType)
    {
        string sURL = null;
        // Picks a base address from serverType, then appends the endpoint path; e.g. Release with
        // PMT_APP_CHECK gives SERVER_IP followed by APP_CHECK.
        if (serverType == ServerType.Debug_Inside)
        {
            sURL = "http://10.0.0.128";
        }
        else if (serverType == ServerType.Debug_Outside)
        {
            sURL = "https://test.vrstore.example";
        }
        else
        {
            sURL = ISDKConstant.SERVER_IP;
        }

        switch (eType)
        {
            case PostMsgType.PMT_LOGIN:
                {
                    sURL += ISDKConstant.USER_LOGIN_URL;
                    break;
                }

            case PostMsgType.PMT_LOGOUT:
                {
                    sURL += ISDKConstant.USER_LOGOUT_URL;
                    break;
                }

            case PostMsgType.PMT_VERIFY_LOGIN:
                {
                    sURL += ISDKConstant.VERIFY_LOGIN_URL;
                    break;
                }

            case PostMsgType.PMT_REFRESH_APP_LIST:
                {
                    sURL += ISDKConstant.REFRESH_APP_LIST;
                    break;
                }

            case PostMsgType.PMT_APP_INFO:
                {
                    sURL += ISDKConstant.APP_INFO;
                    break;
                }

            case PostMsgType.PMT_BUY_APP:
                {
                    sURL += ISDKConstant.BUY_APP;
                    break;
                }

            case PostMsgType.PMT_APP_DOWNLOAD:
                {
                    sURL += ISDKConstant.APP_DOWNLOAD;
                    break;
                }

            case PostMsgType.PMT_PAYINFO:
                {
                    sURL += ISDKConstant.PAYINFO;
                    break;
                }

            case PostMsgType.PMT_APP_CHECK:
                {
                    sURL += ISDKConstant.APP_CHECK;
                    break;
                }
            // An unlisted type returns the base address alone.
            default:
                    break;
        }

        return sURL;
    }

    //post to server
    private void PostToServer(ISDK.PostMsgType eType, string param="")
    {
        // Each message type adds its own fields; param is used only for the app list.
        WWWForm form = new WWWForm();
        switch (eType)
        {
            case PostMsgType.PMT_LOGIN:
                // The login username goes in the field named mobile, and remember_passwd is always
                // sent as 0.
                form.AddField("mobile", m_Property.Username);
                form.AddField("passwd", m_Property.Password);
                form.AddField("remember_passwd", "0");
                break;
            case PostMsgType.PMT_LOGOUT:
                form.AddField("username", m_Property.Username);
                break;
            case PostMsgType.PMT_VERIFY_LOGIN:
                form.AddField("username", m_Property.Username);
                break;
            case PostMsgType.PMT_REFRESH_APP_LIST:
                {
                    form.AddField("username", m_Property.Username);
                    if (!string.IsNullOrEmpty(param))
                    {
                        form.AddField("app_type", param);
                    }
                }
                break;
            case PostMsgType.PMT_APP_INFO:
                form.AddField("app_id", m_AppID);
                break;
            case PostMsgType.PMT_BUY_APP:
                {
                    form.AddField("app_id", m_AppID);
                    form.AddField("pay_passwd", m_PayPassword);
                }
                break;
            case PostMsgType.PMT_APP_DOWNLOAD:
                form.AddField("app_id", m_AppID);
                break;
            case PostMsgType.PMT_PAYINFO:
                form.AddField("username", m_Property.Username);
                break;
            case PostMsgType.PMT_APP_CHECK:
                form.AddField("app_id", m_AppID);
                break;
            default:
                break;

        }


        // Passes the type, form and handler on; this method builds no URL itself.
        ISDKPoster.Instance.PostToServer(eType, form, m_Handler);
    }

    public void SetHeaders(System.Collections.Generic.Dictionary<String,String> headers)
    {
        if( headers == null )
        {
            headers = new System.Collections.Generic.Dictionary<string, string>();
        }
        // Device is always set and Cookie only while logged in, each replacing any entry already
        // under that key.
        headers["Device"] = m_DeviceID;

        if (m_Property.IsLogin)
        {
            headers["Cookie"] = m_Property.Cookie;
        }
    }
}


/// <summary>
/// Static multicast hub: listeners registered here receive every response that DoCallback reports.
/// </summary>
public class ISDKCallback{

    public delegate void RespondCallback(ISDK.PostMsgType eType, int result_code);
    private static RespondCallback m_RespondCallback;

    public static void RegisterRespondCallback(RespondCallback callback)
    {
        // Adding the same delegate twice makes it run twice per callback; each unregister removes
        // one occurrence.
        ISDKCallback.m_RespondCallback += callback;
    }

    public static void UnregisterRespondCallback(RespondCallback callback)
    {
        ISDKCallback.m_RespondCallback -= callback;
    }

    // do callback
    public static void DoCallback(ISDK.PostMsgType eType, int result_code)
    {
        //do
        if (null != m_RespondCallback)
        {
            // Listeners run in registration order; with none registered the delegate is null and
            // nothing happens.
            m_RespondCallback(eType, result_code);
        }
    }

}


/// <summary>
/// Endpoint paths that GetPostUrl appends to the base address.
/// </summary>
public class ISDKConstant{
    /// <summary>
    /// Read from ISDKServerConfig on each access, so a change there affects the next URL built.
    /// </summary>
    public static string SERVER_IP { get { return ISDKServerConfig.ServerAddress; } }

    # region 公共约定参数
    public static readonly string USER_LOGIN_URL = "/user/login"; //POST
    public static readonly string USER_LOGOUT_URL = "/user/logout"; //POST
    public static readonly string VERIFY_LOGIN_URL = "/user/check_login"; //POST
    public static readonly string REFRESH_APP_LIST = "/applist";
    public static readonly string APP_INFO = "/appinfo";
    public static readonly string BUY_APP = "/app/buy";
    public static readonly string APP_DOWNLOAD = "/app/dl";
    public static readonly string PAYINFO = "/api/payinfo";
    public static readonly string APP_CHECK = "/app/checkifown";
    # endregion
}

}
