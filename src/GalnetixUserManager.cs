/*
 * Keeps the signed-in user's state in a lazily created singleton and persists it through
 * CommonUtils player-pref keys, so it survives restarts. Login sends credentials via
 * HttpAPIManager, decrypts the reply and stores the user fields and Set-Cookie values. It then
 * requests the membership identity, which SetUserIden turns into a tier and a VIP flag and
 * announces with a USER_VIP_IDENTIFY notification. Whether the user counts as logged in is decided
 * from the stored P_sck= or P_pck_rm= values, not from the profile. InitLogin reloads state at
 * startup, while Logout and a 515 refresh reply erase it.
 */
using System.Collections.Generic;
using System.Net.NetworkInformation;
using UnityEngine;
using WelriRex;
using LitJson;
using PureMVC.Interfaces;
public class GalnetixUserManager
{
    /// <summary>
    /// Created on the first Instance access without any locking. The constructor computes the guid
    /// at once.
    /// </summary>
    protected static GalnetixUserManager _instance = null;
    /// <summary>
    /// Set by SetUserIden. Only DIAMONDS and GRADE make isVIP true.
    /// </summary>
    public enum UserIdentityType
    {
        DIAMONDS, //钻石VIP
        GRADE,    //会员VIP
        SILVER,   //白银VIP
        ORDINARY, //普通用户
    }
    #region Login
    /// <summary>
    /// Empty when signed out. Written by SaveUserInfo, SetLoginInfo and InitLogin, and cleared by
    /// Logout.
    /// </summary>
    private string _userId = string.Empty;
    /// <summary>
    /// In-memory flag. SaveLoginState keeps it in step with the stored login state.
    /// </summary>
    private bool _isLogin = false;
    private bool _isVip = false;

    /// <summary>
    /// Cached profile that GetCurrentUser rebuilds from prefs when it is null and the user is
    /// logged in.
    /// </summary>
    private UserObject mCurrentUser;
    /// <summary>
    /// Holds 0, which is DIAMONDS as the first enum member, until SetUserIden runs.
    /// </summary>
    private UserIdentityType mCurrentUserIdentity;

    private string _guid = string.Empty;

    public GalnetixUserManager()
    {
        _guid = GetGUID();
    }

    /// <summary>
    /// guid由固定前缀加上mac地址构建
    /// </summary>
    private string GetGUID()
    {
        // Takes the physical address of the first interface that reports a non-empty one. If none
        // does, the fixed prefix alone is returned.
        string _guid = string.Empty;
        string _mac = string.Empty;
        NetworkInterface[] nis = NetworkInterface.GetAllNetworkInterfaces();
        foreach (var ni in nis)
        {
            _mac = ni.GetPhysicalAddress().ToString();
            if (!string.IsNullOrEmpty(_mac))
            {
                break;
            }
        }
        _guid = "GalnetixGalvorio" + _mac;
        return _guid;
    }

    public static GalnetixUserManager Instance
    {
        get
        {
            // Lazy creation, so the constructor's GetGUID call runs on first access.
            if (_instance == null)
            {
                _instance = new GalnetixUserManager();
            }
            return _instance;
        }
    }

    public UserIdentityType GetUserIdentity
       { get { return mCurrentUserIdentity; } }

    #region Public Method
    public bool isVIP
    {
        get
        {
            return _isVip;
        }
    }

    public bool isLogin
    {
        get
        {
            return _isLogin;
        }
    }

    public string userId
    {
        get
        {
            return _userId;
        }
    }

    public string guid
    {
        get
        {
            return _guid;
        }
    }

    /// <summary>
    /// Reads the value SaveUserCookie stored under the same key, passing null as the default.
    /// </summary>
    public string stoken
    {
        get
        {
            return CommonUtils.GetStringPlayerPrefs("P_sck=", null);
        }
    }

    public string ptoken
    {
        get
        {
            return CommonUtils.GetStringPlayerPrefs("P_pck_rm=", null);
        }
    }

    /// <summary>
    /// Runs only when GlobalConfig.ShowLoginView is set. The flags are loaded first, because
    /// GetCurrentUser rebuilds the profile only when _isLogin is true. The identity and refresh
    /// requests are then started, and each decides for itself from the stored tokens whether to
    /// send.
    /// </summary>
    public void InitLogin()
    {
        if (GlobalConfig.ShowLoginView)
        {
            _isLogin = CommonUtils.GetIntPlayerPrefs("yk_user_login_state", 0) == 1;
            _isVip = CommonUtils.GetIntPlayerPrefs("yk_user_ivip", 0) == 1;
            mCurrentUser = GetCurrentUser();
            if (mCurrentUser != null)
            {
                _userId = mCurrentUser.id;
            }
            _guid = GetGUID();
            OnLoadUserIdentity();
            OnRefreshUserState();
        }
    }

    /// <summary>
    /// Nothing here is written to prefs. A non-empty userInfo JSON replaces the userId argument
    /// with the parsed id. An empty userId clears _userId, and an empty guid is recomputed from the
    /// network interfaces.
    /// </summary>
    public void SetLoginInfo(bool isLogin, string userInfo, string userId, string guid)
    {
        _isLogin = isLogin;
        if (!string.IsNullOrEmpty(userInfo))
        {
            mCurrentUser = JsonMapper.ToObject<UserObject>(userInfo);
            userId = mCurrentUser.id;
        }
        //登陆状态
        if (!string.IsNullOrEmpty(userId))
        {
            _userId = userId;
        }
        else
        {
            _userId = string.Empty;
        }
        //uuid
        if (!string.IsNullOrEmpty(guid))
        {
            _guid = guid;
        }
        else
        {
            _guid = GetGUID();
        }
    }

    public string GetLoginUserId()
    {
        return userId;
    }

    /// <summary>
    /// 登录API
    /// </summary>
    /// <param name="passport">登录名</param>
    /// <param name="password">密码</param>
    /// <param name="captchaCode">验证码</param>
    /// <param name="captchaKey">验证码KEY</param>
    /// <param name="loginSuccess">登陆成功回调</param>
    /// <param name="loginFail">登陆失败回调</param>
    public void Login(string passport, string password, string captchaCode, string captchaKey, LoginSuccess loginSuccess, LoginFail loginFail)
    {
        // Does nothing while already logged in, and neither callback fires in that case.
        if (!_isLogin)
        {
            HttpAPIManager.LoginByPwd(passport, password, captchaCode, captchaKey,
                (success, headers) =>
                {
                    // A null response body returns without calling either callback.
                    if (success == null)
                    {
                        return;
                    }
                    string receiveStr = HttpAPIManager.DesDecryptFromServer(success);
                    HttpResponseWithResult<ResultsLoginInfo> _responseResultLoginInfo = JsonMapper.ToObject<HttpResponseWithResult<ResultsLoginInfo>>(receiveStr);
                    // Success needs code 1 and a user. Storing the user, the cookie and the
                    // identity lookup all sit inside the loginSuccess null check.
                    if (_responseResultLoginInfo.code == 1 && _responseResultLoginInfo.result.user != null)
                    {
                        if (loginSuccess != null)
                        {
                            SaveUserInfo(_responseResultLoginInfo.result.user);
                            // Saving the cookie first stores the tokens and sets the login state.
                            // OnLoadUserIdentity depends on this, since it returns early when
                            // GetIsLogin finds no token.
                            SaveResonseCookie(headers, "Login");
                            OnLoadUserIdentity();
                            loginSuccess(_responseResultLoginInfo.code, _responseResultLoginInfo.result.user);
                        }
                    }
                    else
                    {
                        if (loginFail != null)
                        {
                            // When the server sends a result with the failure, its captchaKey and
                            // captchaData are passed on; otherwise both are null.
                            if (_responseResultLoginInfo.result != null)
                            {
                                loginFail(_responseResultLoginInfo.code, _responseResultLoginInfo.msg, _responseResultLoginInfo.result.captchaKey, _responseResultLoginInfo.result.captchaData);
                            }
                            else
                            {
                                loginFail(_responseResultLoginInfo.code, _responseResultLoginInfo.msg, null, null);
                            }
                        }
                    }
                },
                (error) =>
                {
                    // Transport errors are decrypted and parsed the same way, and the captcha
                    // arguments are always null.
                    error = HttpAPIManager.DesDecryptFromServer(error);
                    HttpResponseWithoutResult _responseLoginFail = JsonMapper.ToObject<HttpResponseWithoutResult>(error);
                    if (loginFail != null)
                    {
                        loginFail(_responseLoginFail.code, _responseLoginFail.msg, null, null);
                    }
                }
            );
        }
    }

    /// <summary>
    /// 退出登录
    /// </summary>
    public void Logout()
    {
        // Acts only when logged in. SaveLoginState(false) clears the flag and blanks cookie_key;
        // then the profile keys, cookie_key and every stored cookie field are deleted, so
        // GetIsLogin turns false.
        if (_isLogin)
        {
            _isVip = false;
            SaveLoginState(false);
            _userId = string.Empty;
            mCurrentUser = null;
            CommonUtils.DeletePlayerPrefsKey("yk_user_avatart_large");
            CommonUtils.DeletePlayerPrefsKey("yk_user_avatart");
            CommonUtils.DeletePlayerPrefsKey("yk_user_id");
            CommonUtils.DeletePlayerPrefsKey("yk_user_name");
            CommonUtils.DeletePlayerPrefsKey("yk_user_description");
            CommonUtils.DeletePlayerPrefsKey("yk_user_latestPublished");
            CommonUtils.DeletePlayerPrefsKey("yk_user_isRecommend");
            CommonUtils.DeletePlayerPrefsKey("yk_user_imUsr");
            CommonUtils.DeletePlayerPrefsKey("yk_user_imPwd");
            CommonUtils.DeletePlayerPrefsKey("yk_user_ivip");

            //清理Cookie
            CommonUtils.DeletePlayerPrefsKey("cookie_key");
            DeletUserCookie();
        }
    }

    /// <summary>
    /// 获取登录的当前用户信息
    /// </summary>
    /// <returns></returns>
    public UserObject GetCurrentUser()
    {
        // Returns null whenever _isLogin is false. Otherwise it returns the cached object or
        // rebuilds it from the keys SaveUserInfo writes, mapping isRecommend 1 to true.
        if (_isLogin)
        {
            if (mCurrentUser != null)
            {
                return mCurrentUser;
            }
            else
            {
                mCurrentUser = new UserObject();
                mCurrentUser.avatar_large = CommonUtils.GetStringPlayerPrefs("yk_user_avatart_large", null);
                mCurrentUser.avatar = CommonUtils.GetStringPlayerPrefs("yk_user_avatart", null);
                mCurrentUser.id = CommonUtils.GetStringPlayerPrefs("yk_user_id", null);
                mCurrentUser.name = CommonUtils.GetStringPlayerPrefs("yk_user_name", null);
                mCurrentUser.description = CommonUtils.GetStringPlayerPrefs("yk_user_description", null);
                mCurrentUser.latestPublished = CommonUtils.GetStringPlayerPrefs("yk_user_latestPublished", null);
                mCurrentUser.isRecommend = CommonUtils.GetIntPlayerPrefs("yk_user_isRecommend", 0) == 1 ? true : false;
                mCurrentUser.imUsr = CommonUtils.GetStringPlayerPrefs("yk_user_imUsr", null);
                mCurrentUser.imPwd = CommonUtils.GetStringPlayerPrefs("yk_user_imPwd", null);
                mCurrentUser.ivip = CommonUtils.GetIntPlayerPrefs("yk_user_ivip", 0);
                return mCurrentUser;
            }
        }
        return null;
    }
    #endregion

    #region 保存登陆状态和用户个人数据信息
    private void SaveUserInfo(UserObject user)
    {
        // ivip is written from the current _isVip, not from the user object, so it holds the
        // previous tier's value until SetUserIden rewrites it.
        _userId = user.id;
        CommonUtils.SetStringPlayerPrefs("yk_user_avatart_large", user.avatar_large);
        CommonUtils.SetStringPlayerPrefs("yk_user_avatart", user.avatar);
        CommonUtils.SetStringPlayerPrefs("yk_user_id", user.id);
        CommonUtils.SetStringPlayerPrefs("yk_user_name", user.name);
        CommonUtils.SetStringPlayerPrefs("yk_user_description", user.description);
        CommonUtils.SetStringPlayerPrefs("yk_user_latestPublished", user.latestPublished);
        CommonUtils.SetIntPlayerPrefs("yk_user_isRecommend", user.isRecommend ? 1 : 0);
        CommonUtils.SetStringPlayerPrefs("yk_user_imUsr", user.imUsr);
        CommonUtils.SetStringPlayerPrefs("yk_user_imPwd", user.imPwd);
        CommonUtils.SetIntPlayerPrefs("yk_user_ivip", _isVip ? 1 : 0);
    }

    /// <summary>
    /// 获取用户身份信息并缓存
    /// </summary>
    internal void OnLoadUserIdentity()
    {
        // Without a stored token, or without a ytid, isVip is set false and stored with no request
        // sent. In these cases no notification is sent and the identity tier is left unchanged.
        if (!GetIsLogin())
        {
            _isVip = false;
            CommonUtils.SetIntPlayerPrefs("yk_user_ivip", _isVip ? 1 : 0);
            return;
        }
        //get user yid.
        string userYid = HttpAPIManager.GetYtid();
        if (string.IsNullOrEmpty(userYid))
        {
            _isVip = false;
            CommonUtils.SetIntPlayerPrefs("yk_user_ivip", _isVip ? 1 : 0);
            return;
        }
        HttpAPIManager.GetUserIdentity
            (
            (success) =>
                {
                    // Every unusable outcome (empty body, null parse, code 1007, any other code,
                    // missing result, transport error) becomes SetUserIden(-1), which falls
                    // through to ORDINARY.
                    string result = HttpAPIManager.DesDecryptFromServer(success);
                    //网络
                    if (string.IsNullOrEmpty(result))
                    {
                        SetUserIden(-1);
                        return;
                    }
                    //请求身份信息
                    ResultUserIden responseResultInfo = JsonMapper.ToObject<ResultUserIden>(result);
                    if (responseResultInfo != null)
                    {
                        if (responseResultInfo.code == 1007)
                        {
                            SetUserIden(-1);
                        }
                        //身份正常
                        else if (responseResultInfo.code == 1)
                        {
                            ResultVip mResult = responseResultInfo.result;
                            if (mResult != null)
                            {
                                // The server's mmid is passed through unchanged, and SetUserIden
                                // decides the tier from it.
                                SetUserIden(mResult.mmid);
                            }
                            else
                            {
                                SetUserIden(-1);
                            }
                        }
                        //异常状态
                        else
                        {
                            SetUserIden(-1);
                        }
                    }
                    else
                    {
                        SetUserIden(-1);
                    }
                },
                (err) =>
                {
                    SetUserIden(-1);
                });
    }

    internal void SetUserIden(int result)
    {
        // Example: 100006 gives DIAMONDS with VIP true, 100004 gives SILVER with VIP false, and -1
        // or any unlisted value gives ORDINARY. The flag is stored and the notification sent in
        // every case, including failures.
        switch (result)
        {
            case 100002:
                mCurrentUserIdentity = UserIdentityType.GRADE;
                _isVip = true;
                break;
            case 100006:
                mCurrentUserIdentity = UserIdentityType.DIAMONDS;
                _isVip = true;
                break;
            case 100004://白条会员
                mCurrentUserIdentity = UserIdentityType.SILVER;
                _isVip = false;
                break;
            case 0:
            default:
                mCurrentUserIdentity = UserIdentityType.ORDINARY;
                _isVip = false;
                break;
        }
        CommonUtils.SetIntPlayerPrefs("yk_user_ivip", _isVip ? 1 : 0);
        //发送身份刷新通知
        WelriRex.ApplicationFacade.Instance.SendNotification("USER_VIP_IDENTIFY");
    }

    /// <summary>
    /// 保存登陆登陆状态
    /// </summary>
    /// <param name="state"></param>
    private void SaveLoginState(bool state)
    {
        // Logging out through this method also blanks cookie_key, while logging in leaves it as
        // saved.
        _isLogin = state;
        CommonUtils.SetIntPlayerPrefs("yk_user_login_state", state ? 1 : 0);
        if (!state)
        {
            CommonUtils.SetStringPlayerPrefs("cookie_key", string.Empty);
        }
    }

    private bool GetIsLogin()
    {
        // True if either token pref is non-empty. The empty-string default makes a missing key
        // count as logged out.
        return
                !string.IsNullOrEmpty(CommonUtils.GetStringPlayerPrefs("P_pck_rm=", string.Empty)) ||
                !string.IsNullOrEmpty(CommonUtils.GetStringPlayerPrefs("P_sck=", string.Empty));
    }

    /// <summary>
    /// 刷新用户状态
    /// </summary>
    internal void OnRefreshUserState()
    {
        // No stored token means there is no session to refresh, so no request is sent.
        if (!GetIsLogin())
        {
            //此时不需要登陆
            return;
        }
        HttpAPIManager.RefreshUserState
            (
            (success, headers) =>
                {
                    var result = HttpAPIManager.DesDecryptFromServer(success);
                    if (!string.IsNullOrEmpty(result))
                    {
                        ResultUserState result_userState = JsonMapper.ToObject<ResultUserState>(result);
                        if (result_userState != null)
                        {
                            if (result_userState.code == 1)
                            {
                                // On code 1, the refreshed cookie is stored and the login flag is
                                // recomputed from whichever tokens are now present.
                                SaveResonseCookie(headers, "refreshToken");
                                SaveLoginState(GetIsLogin());
                            }
                            else if (result_userState.code == 515)
                            {
                                //state invalid. logout now.
                                Logout();
                                WelriRex.ApplicationFacade.Instance.SendNotification("USER_LOGOUT");
                            }
                        }
                    }
                },//这里的刷新统一不用处理。下次请求的时候处理。
                (err) =>
                {
                    return;
                 }
            );
    }

    #endregion
    /// <summary>
    /// 保存Reponse
    /// </summary>
    /// <param name="dicArgs">响应头</param>
    private void SaveResonseCookie(Dictionary<string, string> dicArgs, string type)
    {
        // Header names are compared in lower case with set-cookie. Each matching header overwrites
        // cookie_key and is parsed by SaveUserCookie.
        if (dicArgs == null || dicArgs.Count == 0)
        {
            return;
        }
        foreach (var item in dicArgs) {
            string mKey = item.Key.ToLower();
            string cookieKey = "SET-COOKIE".ToLowerInvariant();
            if (cookieKey.Equals(mKey)) {
                string mValue = item.Value;
                CommonUtils.SetStringPlayerPrefs("cookie_key", string.IsNullOrEmpty(mValue) ? string.Empty : mValue);
                //解析字符串
                SaveUserCookie(mValue);
            }
        }
        
    }

    /// <summary>
    /// 解析字符串，保存到本地
    /// </summary>
    /// <param name="mValue">The m value.</param>
    internal void SaveUserCookie(string mValue)
    {
        // Each known field found in the value is stored as the text between its name and the next
        // semicolon, under a key equal to that name. Absent fields keep their earlier values. The
        // final SaveLoginState call recomputes the login state from the two token keys.
        if (CommonUtils.IsStringMatchRex(mValue, "HttpOnly"))
        {
            CommonUtils.SetIntPlayerPrefs("HttpOnly", CommonUtils.IsStringMatchRex(mValue, "HttpOnly") ? 1 : 0);
        }
        if (CommonUtils.IsStringMatchRex(mValue, "tid="))
        {
            CommonUtils.SetStringPlayerPrefs("tid=", CommonUtils.GetStringRegx(mValue, "tid=", ";"));
        }
        if (CommonUtils.IsStringMatchRex(mValue, "Expires="))
        {
            CommonUtils.SetStringPlayerPrefs("Expires=", CommonUtils.GetStringRegx(mValue, "Expires=", ";"));
        }
        if (CommonUtils.IsStringMatchRex(mValue, "Domain="))
        {
            CommonUtils.SetStringPlayerPrefs("Domain=", CommonUtils.GetStringRegx(mValue, "Domain=", ";"));
        }
        if (CommonUtils.IsStringMatchRex(mValue, "Path="))
        {
            CommonUtils.SetStringPlayerPrefs("Path=", CommonUtils.GetStringRegx(mValue, "Path=", ";"));
        }
        if (CommonUtils.IsStringMatchRex(mValue, "XSRF-TOKEN="))
        {
            CommonUtils.SetStringPlayerPrefs("XSRF-TOKEN=", CommonUtils.GetStringRegx(mValue, "XSRF-TOKEN=", ";"));
        }
        if (CommonUtils.IsStringMatchRex(mValue, "ytid="))
        {
            CommonUtils.SetStringPlayerPrefs("ytid=", CommonUtils.GetStringRegx(mValue, "ytid=", ";"));
        }
        if (CommonUtils.IsStringMatchRex(mValue, "P_sck="))
        {
            CommonUtils.SetStringPlayerPrefs("P_sck=", CommonUtils.GetStringRegx(mValue, "P_sck=", ";"));
        }
        if (CommonUtils.IsStringMatchRex(mValue, "P_pck_rm="))
        {
            CommonUtils.SetStringPlayerPrefs("P_pck_rm=", CommonUtils.GetStringRegx(mValue, "P_pck_rm=", ";"));
        }

        SaveLoginState(GetIsLogin());
    }

    /// <summary>
    /// 删除cookieKey相关
    /// </summary>
    internal void DeletUserCookie()
    {
        // Removes the same keys SaveUserCookie writes. With P_sck= and P_pck_rm= gone, GetIsLogin
        // returns false afterwards.
        CommonUtils.DeletePlayerPrefsKey("HttpOnly");
        CommonUtils.DeletePlayerPrefsKey("tid=");
        CommonUtils.DeletePlayerPrefsKey("Expires=");
        CommonUtils.DeletePlayerPrefsKey("Domain=");
        CommonUtils.DeletePlayerPrefsKey("Path=");
        CommonUtils.DeletePlayerPrefsKey("P_sck=");
        CommonUtils.DeletePlayerPrefsKey("XSRF-TOKEN=");
        CommonUtils.DeletePlayerPrefsKey("ytid=");
        CommonUtils.DeletePlayerPrefsKey("P_pck_rm=");
    }
    #endregion
}
