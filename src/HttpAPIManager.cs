/*
 * Wraps backend HTTP endpoints in static helpers that build a string dictionary of form or query
 * fields, usually sign it, and launch the request as a Unity coroutine. The typical method fills
 * guid, platform, clientverion, timestamp and often a user id, adds its own arguments, sets gtk
 * last from ComputeGtk, and hands the dictionary to a WWWHelper POST or GET factory. The
 * IEnumerator that factory returns runs on the lazily created Instance. Calls return at once, and
 * results reach the caller only through its delegates. GlobalConfig, the user manager, player
 * prefs and Constants.diffTime (written by GetSystemTime, read by getGtk) hold the shared state.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using System;
using System.Text;
using Galnetix.VRPro.Http;
/// <summary>
/// A MonoBehaviour so that it can run coroutines through StartCoroutine; the static helpers reach
/// that ability through Instance.
/// </summary>
public class HttpAPIManager : MonoBehaviour
{
    public static int currentTime;
    /// <summary>
    /// Backing field for Instance. Unity's overloaded equality makes a destroyed component compare
    /// equal to null. Nothing here marks the host GameObject persistent, so if it is destroyed, for
    /// example when a scene unloads, the next Instance access builds a fresh one.
    /// </summary>
    private static HttpAPIManager _Instance = null;
    private class PlatForm
    {
        public static string UNDEFINED = "0";
        public static string IOS = "1";
        public static string ANDROID = "2";
        public static string VIVE = "3";
        public static string GEARVR = "4";
    }
    public static HttpAPIManager Instance
    {

        get
        {
            // On first use this creates a bare GameObject named HttpAPIManager and caches the
            // component that AddComponent returns. Unity only allows GameObject creation on the
            // main thread, so the first access must happen there.
            if (_Instance == null)
            {
                GameObject gameObject = new GameObject();
                gameObject.name = "HttpAPIManager";
                _Instance = gameObject.AddComponent<HttpAPIManager>();
            }
            return _Instance;
        }
    }

    /// <summary>
    /// Instance-level entry for requests packaged as _IHttpRequest objects. The object's URL and
    /// dictionary are posted as given, with no guid, timestamp or gtk added, so the request object
    /// must already carry every field its endpoint needs.
    /// </summary>
    public void sendRequest(_IHttpRequest request, OnRequestDone success, OnRequestError error)
    {
        StartHttp(WWWHelper.Instance.POSTByTimeOut(request.getUrl(), request.getDic(), success, error));
    }

    /// <summary>
    /// Any exception thrown during decryption, for example on malformed input, is swallowed and
    /// becomes null. Callers must therefore treat null as a failed decryption rather than as an
    /// empty payload.
    /// </summary>
    public static string DesDecryptFromServer(string input)
    {
        try
        {
            return CommonUtils.DesDecrypt(input, "");
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Encrypts with the fixed key passed here. LoginByPwd uses this for the passport field, so
    /// ComputeGtk later signs the ciphertext, not the plain passport.
    /// </summary>
    public static string DesEncrypt(string source)
    {

        return CommonUtils.DesEncrypt(source, "YOUR_DES_KEY");
    }

    /// <summary>
    /// Builds the request signature from the dictionary's values only. Keys are ignored, so
    /// renaming a field leaves gtk unchanged, while changing any value alters it. The values are
    /// sorted ordinally, joined with no separator and passed to CommonUtils.MD5Encrypt. For
    /// example, "b", "a2" and "a10" sort to "a10", "a2", "b" because '1' precedes '2', giving the
    /// input "a10a2b". An empty dictionary hashes an empty string. Call this only after every
    /// signed field is set and before gtk is assigned, since any gtk already present would be
    /// folded in.
    /// </summary>
    public static string ComputeGtk(Dictionary<string, string> ps)
    {
        StringBuilder stringBuilder = new StringBuilder();
        // Values are collected in the dictionary's enumeration order, which does not matter
        // because the list is sorted next. Duplicate values are kept, so two fields holding the
        // same value both contribute.
        List<string> list = new List<string>();
        foreach (string key in ps.Keys)
        {
            list.Add(ps[key]);

        }
        // CompareOrdinal compares UTF-16 code units, so uppercase sorts before lowercase ("Z"
        // before "a"). The order, and therefore gtk, is the same on every device whatever its
        // culture settings.
        list.Sort((string x, string y) =>
        {
            int num = string.CompareOrdinal(x, y);
            if (num != 0)
            {
                return num;
            }
            int length = x.Length;
            int length2 = y.Length;
            return length - length2;
        });
        foreach (var text in list)
        {
            stringBuilder.Append(text);
        }
        // Concatenating with an empty string calls ToString on the builder, which yields the
        // joined text that gets hashed.
        return CommonUtils.MD5Encrypt(stringBuilder + "");
    }
    // 获取Userid
    static public string GetAcessUserID()
    {
        // Returns the user manager's current userId unchanged with no default substituted;
        // whatever it holds is sent and signed.
        string accessUserID = GalnetixUserManager.Instance.userId;

        return accessUserID;

    }

    /// <summary>
    /// Sends the video id with the identity fields and userID. gtk covers all of them because it is
    /// computed after videoID is set.
    /// </summary>
    public static void GetVideoPreviewsByVideoID(string videoID, OnRequestDone success, OnRequestError error)
    {
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["platform"] = GetPlatform();
        ps["clientverion"] = GetClientVersion();
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["userID"] = GetAcessUserID();
        ps["videoID"] = videoID;
        ps["gtk"] = ComputeGtk(ps);
        // The path is appended to the domain from Constants on each call, so a domain change there
        // applies to the next request.
        string url = Constants.GetBelteTecDomain() + "/video/getPreviews";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));

    }

    /// <summary>
    /// Builds the same field set as GetVideoPreviewsByVideoID and differs only in the endpoint
    /// path.
    /// </summary>
    public static void GetLastPlayTime(string videoID, OnRequestDone success, OnRequestError error)
    {
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["platform"] = GetPlatform();
        ps["clientverion"] = GetClientVersion();
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["userID"] = GetAcessUserID();
        ps["videoID"] = videoID;
        ps["gtk"] = ComputeGtk(ps);
        string url = Constants.GetBelteTecDomain() + "/playlog/findLastQuit";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));

    }

    // 获取首页TAB
    internal static void GetHomeTab(OnRequestDone callback, OnRequestError callbackError)
    {
        // Reads GlobalConfig.Platform and ClientVersion directly. These are the values GetPlatform
        // and GetClientVersion return, so the fields match the other requests. No user id is sent.
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["platform"] = GlobalConfig.Platform;
        ps["clientverion"] = GlobalConfig.ClientVersion;
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["gtk"] = ComputeGtk(ps);
        string url = Constants.GetBelteTecDomain() + "/v1/global/defaultTab";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, callback, callbackError));
    }

    //获取栏目
    public static void GetCategoriesForTest(string accessToken, string userID, OnRequestDone success, OnRequestError error)
    {
        // Uses fixed literals for platform, client version and channelId instead of GlobalConfig,
        // and sends no timestamp. gtk is therefore computed over exactly four values: the guid and
        // these three literals.
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["platform"] = "1";
        ps["clientverion"] = "1.1.0";
        ps["channelId"] = "8";
        ps["gtk"] = ComputeGtk(ps);
        // MonoBehaviour.print writes to the Unity log, so every call logs both the gtk and the
        // URL.
        print("ps[gtk]" + ps["gtk"]);
        string url = Constants.GetBelteTecDomain() + "/category/getCategories";
        print(url);
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
    }

    /// <summary>
    /// pn and pl default to 1 and 20 and are sent as decimal text. The user field comes from
    /// GetAcessUserID under the key accessUserID, which several category calls use instead of
    /// userID.
    /// </summary>
    public static void GetCategories(string userID, int channelId, bool withTotal, OnRequestDone success, OnRequestError error, int pn = 1, int pl = 20)
    {
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["platform"] = GetPlatform();
        ps["clientverion"] = GetClientVersion();
        ps["channelId"] = channelId.ToString();
        // bool.ToString yields "True" or "False" with a capital letter, and that exact text is
        // both sent and signed.
        ps["withTotal"] = withTotal.ToString();
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["accessUserID"] = GetAcessUserID();
        ps["pn"] = pn.ToString();
        ps["pl"] = pl.ToString();
        ps["gtk"] = ComputeGtk(ps);
        string url = Constants.GetBelteTecDomain() + "/category/getCategories";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
    }

    /// <summary>
    /// page and count travel as pn and pl. For example, page 2 and count 4 send pn "2" and pl "4";
    /// the defaults send "1" and "4".
    /// </summary>
    public static void GetVideosOfCategory(int categoryID, OnRequestDone success, OnRequestError error, int page = 1, int count = 4)
    {
        //guid,platform,timestamp,accessUserID,clientverion,categoryID,page,count,gtk]
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["platform"] = GetPlatform();
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["accessUserID"] = GetAcessUserID();
        ps["clientverion"] = GetClientVersion();
        ps["categoryID"] = categoryID.ToString();
        ps["pn"] = page.ToString();
        ps["pl"] = count.ToString();
        ps["gtk"] = ComputeGtk(ps);
        string url = Constants.GetBelteTecDomain() + "/category/getVideosOfCategory";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
    }

    /// <summary>
    /// Works like GetVideosOfCategory but is keyed by the string showId and uses a different
    /// endpoint. page and count map to pn and pl the same way.
    /// </summary>
    public static void GetVideosOfMovieLibrary(string showId, OnRequestDone success, OnRequestError error, int page = 1, int count = 4)
    {
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["platform"] = GetPlatform();
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["accessUserID"] = GetAcessUserID();
        ps["clientverion"] = GetClientVersion();
        ps["showId"] = showId;
        ps["pn"] = page.ToString();
        ps["pl"] = count.ToString();
        ps["gtk"] = ComputeGtk(ps);
        string url = Constants.GetBelteTecDomain() + "/v1/ykmedia/findEpisodes";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
    }

    //获取用户观看记录播放列表
    public static void GetLockers(string userID, OnRequestDone success, OnRequestError error, int pn = 1, int pl = 20, int drawout = 0)
    {
        // The user field comes from GetAcessUserID. drawout defaults to 0 and is sent as its
        // decimal text alongside pn and pl.
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["platform"] = GetPlatform();
        ps["clientverion"] = GetClientVersion();
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["userID"] = GetAcessUserID();
        ps["pn"] = pn.ToString();
        ps["pl"] = pl.ToString();
        ps["drawout"] = drawout.ToString();
        ps["gtk"] = ComputeGtk(ps);
        string url = Constants.GetBelteTecDomain() + "/v1/home/vr";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
    }

    /// <summary>
    /// The categoryID argument is sent under the key lockerID, alongside pn and pl taken from page
    /// and count.
    /// </summary>
    public static void GetLockerContents(int categoryID, OnRequestDone success, OnRequestError error, int page = 1, int count = 4)
    {
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["platform"] = GetPlatform();
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["userID"] = GetAcessUserID();
        ps["clientverion"] = GetClientVersion();
        ps["lockerID"] = categoryID.ToString();
        ps["pn"] = page.ToString();
        ps["pl"] = count.ToString();
        ps["gtk"] = ComputeGtk(ps);
        string url = Constants.GetBelteTecDomain() + "/discover/getLockerContents";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
    }

    //获取观看历史列表
    public static void GetHistoryList(int categoryID, OnRequestDone success, OnRequestError error, int page = 1, int count = 4)
    {
        // Sends only identity and paging fields to the history list endpoint; page and count
        // become pn and pl.
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["platform"] = GetPlatform();
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["userID"] = GetAcessUserID();
        ps["clientverion"] = GetClientVersion();
        ps["pn"] = page.ToString();
        ps["pl"] = count.ToString();
        ps["gtk"] = ComputeGtk(ps);
        string url = Constants.GetBelteTecDomain() + "/v1/history/list";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
    }
    //获取新的观看历史列表接口
    public static void GetHistoryListNew(OnRequestDone success, OnRequestError error, int page = 1, int count = 4)
    {
        // Builds the same fields as GetHistoryList, aimed at the newer records endpoint, and takes
        // no id argument.
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["platform"] = GetPlatform();
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["userID"] = GetAcessUserID();
        ps["clientverion"] = GetClientVersion();
        ps["pn"] = page.ToString();
        ps["pl"] = count.ToString();
        ps["gtk"] = ComputeGtk(ps);
        string url = Constants.GetBelteTecDomain() + "/v1/pro/his/getRecords";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
    }

    //删除历史记录
    public static void DeleteHistoryRecord(OnRequestDone success, OnRequestError error)
    {
        // Carries no record id. The request names only the user, through GetAcessUserID, and the
        // device fields, and it posts to the delAllRecords path.
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["platform"] = GetPlatform();
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["userID"] = GetAcessUserID();
        ps["clientverion"] = GetClientVersion();
        ps["gtk"] = ComputeGtk(ps);
        string url = Constants.GetBelteTecDomain() + "/v1/pro/his/delAllRecords";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
    }

    //拉取背景音乐列表
    public static void PullBGMResource(OnRequestDone success, OnRequestError error)
    {
        // Sends no user id, so the request is the same for every user on a device apart from its
        // timestamp.
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["platform"] = GetPlatform();
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["clientverion"] = GetClientVersion();
        ps["gtk"] = ComputeGtk(ps);
        string url = Constants.GetBelteTecDomain() + "/v1/global/bgm";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
    }

    /// <summary>
    /// channelId and moduleId are the only content fields; no user id is included.
    /// </summary>
    public static void GetRecommendListForSeries(int channelId, int moduleId, OnRequestDone success, OnRequestError error, int page = 1, int count = 4)
    {
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["platform"] = GetPlatform();
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["channelId"] = channelId.ToString();
        ps["moduleId"] = moduleId.ToString();
        ps["clientverion"] = GetClientVersion();
        ps["gtk"] = ComputeGtk(ps);
        string url = Constants.GetBelteTecDomain() + "/v1/recommand/playShow";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));

    }
    /// <summary>
    /// Recommendations keyed by channelId and the videoID string; no user id is sent.
    /// </summary>
    public static void GetRecommendListForCommonVideo(int channelId, string videoID, OnRequestDone success, OnRequestError error, int page = 1, int count = 4)
    {
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["platform"] = GetPlatform();
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["channelId"] = channelId.ToString();
        ps["videoID"] = videoID;
        ps["clientverion"] = GetClientVersion();
        ps["gtk"] = ComputeGtk(ps);
        string url = Constants.GetBelteTecDomain() + "/v1/recommand/playVideo";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
    }

    /// <summary>
    /// Only showId is sent as a content field, posted to the movie-library recommendation path.
    /// </summary>
    public static void GetRecommendListForMovieLibrary(int categoryID, string showId, OnRequestDone success, OnRequestError error, int page = 1, int count = 4)
    {
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["platform"] = GetPlatform();
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["showId"] = showId;
        ps["clientverion"] = GetClientVersion();
        ps["gtk"] = ComputeGtk(ps);
        string url = Constants.GetBelteTecDomain() + "/v1/ykmedia/findRecommendShows";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
    }


    /// <summary>
    /// Builds the same fields and posts to the same path as GetVideosOfCategory. For equal
    /// arguments the two calls produce identical requests apart from the timestamp.
    /// </summary>
    public static void GetTidbitsListForSeries(int categoryID, OnRequestDone success, OnRequestError error, int page = 1, int count = 4)
    {
        //guid,platform,timestamp,accessUserID,clientverion,categoryID,page,count,gtk]
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["platform"] = GetPlatform();
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["accessUserID"] = GetAcessUserID();
        ps["clientverion"] = GetClientVersion();
        ps["categoryID"] = categoryID.ToString();
        ps["pn"] = page.ToString();
        ps["pl"] = count.ToString();
        ps["gtk"] = ComputeGtk(ps);
        string url = Constants.GetBelteTecDomain() + "/category/getVideosOfCategory";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));

    }


    /// <summary>
    /// Unlike the other list calls, page and count go out as start and end, defaulting to 1 and 6.
    /// Those are the keys the server receives, not pn and pl.
    /// </summary>
    public static void GetLiveListForNewHome(OnRequestDone success, OnRequestError error, int page = 1, int count = 6)
    {
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["platform"] = GetPlatform();
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["userID"] = GetAcessUserID();
        ps["clientverion"] = GetClientVersion();
        ps["start"] = page.ToString();
        ps["end"] = count.ToString();
        ps["gtk"] = ComputeGtk(ps);
        string url = Constants.GetBelteTecDomain() + "/v1.1/home/live";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));

    }

    /// <summary>
    /// Takes the same inputs as GetLiveListForNewHome but sends pn and pl and posts to the v1 live
    /// path instead of v1.1.
    /// </summary>
    public static void GetLiveListPageHome(OnRequestDone success, OnRequestError error, int page = 1, int count = 6)
    {
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["platform"] = GetPlatform();
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["userID"] = GetAcessUserID();
        ps["clientverion"] = GetClientVersion();
        ps["pn"] = page.ToString();
        ps["pl"] = count.ToString();
        ps["gtk"] = ComputeGtk(ps);
        string url = Constants.GetBelteTecDomain() + "/v1/home/live";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));

    }

    /// <summary>
    /// A paged movie-home listing with a default count of 5, sent as pl.
    /// </summary>
    public static void GetGiantScreenListForNewHome(OnRequestDone success, OnRequestError error, int page = 1, int count = 5)
    {
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["platform"] = GetPlatform();
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["userID"] = GetAcessUserID();
        ps["clientverion"] = GetClientVersion();
        ps["pn"] = page.ToString();
        ps["pl"] = count.ToString();
        ps["gtk"] = ComputeGtk(ps);
        string url = Constants.GetBelteTecDomain() + "/v1/home/movie";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));

    }

    /// <summary>
    /// Only category and the identity fields are sent.
    /// </summary>
    public static void GetMovieLibraryScreeningConditions(string category, OnRequestDone success, OnRequestError error, int page = 1, int count = 5)
    {
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["platform"] = GetPlatform();
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["userID"] = GetAcessUserID();
        ps["clientverion"] = GetClientVersion();
        ps["category"] = category;
        ps["gtk"] = ComputeGtk(ps);
        string url = Constants.GetBelteTecDomain() + "/v1/ykmedia/findQueryConditions";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));

    }

    /// <summary>
    /// Every filter argument is stored as given, including empty strings, and all of them enter
    /// gtk, so the signature changes whenever any filter changes. The default paging sends pn "1"
    /// and pl "10".
    /// </summary>
    public static void GetMovieLibraryScreeningData(string category, string area, string genre, string age, string pay, string orderBy, OnRequestDone success, OnRequestError error, int page = 1, int count = 10)
    {
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["platform"] = GetPlatform();
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["userID"] = GetAcessUserID();
        ps["clientverion"] = GetClientVersion();
        ps["pn"] = page.ToString();
        ps["pl"] = count.ToString();
        ps["category"] = category;
        ps["area"] = area;
        ps["genre"] = genre;
        ps["age"] = age;
        ps["pay"] = pay;
        ps["orderBy"] = orderBy;
        ps["gtk"] = ComputeGtk(ps);
        string url = Constants.GetBelteTecDomain() + "/v1/ykmedia/queryShow";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));

    }

    /// <summary>
    /// Passes null success and error delegates, so the caller learns nothing about the outcome. The
    /// videoID string is sent under vids exactly as supplied.
    /// </summary>
    public static void ReportExposedVideo(string videoID)
    {
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["platform"] = GetPlatform();
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["userID"] = GetAcessUserID();
        ps["clientverion"] = GetClientVersion();
        ps["vids"] = videoID;
        ps["gtk"] = ComputeGtk(ps);
        string url = Constants.GetBelteTecDomain() + "/playlog/exposedVideo";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, null, null));
    }

    /// <summary>
    /// Defaults to pn 1 and pl 20, and sends the user under the accessUserID key.
    /// </summary>
    public static void GetVideosByVv(OnRequestDone success, OnRequestError error, int page = 1, int count = 20)
    {

        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["accessUserID"] = GetAcessUserID();
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["platform"] = GetPlatform();
        ps["clientverion"] = GetClientVersion();
        ps["pn"] = page.ToString();
        ps["pl"] = count.ToString();
        ps["gtk"] = ComputeGtk(ps);
        string url = Constants.GetBelteTecDomain() + "/recommand/recommandonly/sortedByVv";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
    }

    /// <summary>
    /// Uses the plain POST factory rather than the timeout variant. It sends only accessToken and
    /// userID, with no guid, timestamp or gtk.
    /// </summary>
    public static void CancelSubscribe(string accessToken, string userID, OnRequestDone success, OnRequestError error)
    {
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["accessToken"] = accessToken;
        ps["userID"] = userID;
        string url = Constants.GetBelteTecDomain() + "/subscribe/destroy";
        Instance.StartHttp(WWWHelper.Instance.POST(url, ps, success, error));
    }

    /// <summary>
    /// Mirrors CancelSubscribe, aimed at the create path, with the same two fields and the same
    /// untimed POST.
    /// </summary>
    public static void Subscribe(string accessToken, string userID, OnRequestDone success, OnRequestError error)
    {
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["accessToken"] = accessToken;
        ps["userID"] = userID;
        string url = Constants.GetBelteTecDomain() + "/subscribe/create";
        Instance.StartHttp(WWWHelper.Instance.POST(url, ps, success, error));
    }


    /// <summary>
    /// Sends a GET with the fields in the query string. gtk here comes from getGtk rather than
    /// ComputeGtk, so it does not depend on the other fields and needs the Android Java bridge. The
    /// userID argument is sent as given instead of through GetAcessUserID.
    /// </summary>
    public static void PlayLog(string userID, OnRequestDone success, OnRequestError error)
    {
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["gtk"] = getGtk();
        ps["platform"] = GetPlatform();
        ps["clientverion"] = GetClientVersion();
        ps["userID"] = userID;
        string url = Constants.GetBelteTecDomain() + "/playlog/latest";
        Instance.StartHttp(WWWHelper.Instance.GET(WWWHelper.getUrlWithParas(url, ps), success, error));
    }

    /// <summary>
    /// Reports one playback session as a GET query. Optional fields are left out rather than sent
    /// empty: transcodingType when it is 0, from when videoPath is null, and resolution when it is
    /// null. WWWHelper receives null callbacks, so completion is not reported back.
    /// </summary>
    public static void PlayLogPro(string videoID, string videoTitle, int transcodingType, string videoPath, string networkType, int enterTime,
                int startTime, int quitTime, int quitPoint, string resolution, OnRequestDone success, OnRequestError error)
    {
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["platform"] = GetPlatform();
        ps["clientverion"] = GetClientVersion();
        ps["device"] = GetDevice();
        ps["videoID"] = videoID;
        ps["videoTitle"] = videoTitle;
        ps["userID"] = GetAcessUserID();
        if (transcodingType != 0)
        {
            ps["transcodingType"] = transcodingType.ToString();
        }
        if (videoPath != null)
        {
            // The path is URL-escaped before it is stored, so gtk is computed over the escaped
            // text, not the raw path.
            ps["from"] = WWW.EscapeURL(videoPath);
        }
        ps["networkType"] = networkType;
        ps["enterTime"] = enterTime.ToString();
        ps["startTime"] = startTime.ToString();
        ps["quitTime"] = quitTime.ToString();
        ps["quitPoint"] = quitPoint.ToString();
        if (resolution != null)
        {
            ps["resolution"] = resolution;
        }
        // gtk is set after all optional fields are decided, so the same call signs a different set
        // of values depending on which optional fields are present.
        ps["gtk"] = ComputeGtk(ps);
        string url = Constants.GetBelteTecDomain() + "/playlog/proPlayLog";
        Instance.StartHttp(WWWHelper.Instance.GET(WWWHelper.getUrlWithParas(url, ps), null, null));
    }

    /// <summary>
    /// With a non-empty user id, this requests that user's followings with userID in the query.
    /// With a null or empty id it falls back to a recommended-users path that takes no parameters.
    /// </summary>
    public static void Followings(string userID, OnRequestDone success, OnRequestError error)
    {
        string url;
        if (!String.IsNullOrEmpty(userID))
        {
            Dictionary<string, string> ps = new Dictionary<string, string>();
            ps["userID"] = userID;
            url = WWWHelper.getUrlWithParas(Constants.GetBelteTecDomain() + "/subscribe/followings", ps);
        } else {
            url = Constants.GetBelteTecDomain() + "/recommand/recommandonly/users";
        }
        Instance.StartHttp(WWWHelper.Instance.GET(url, success, error));
    }


    /// <summary>
    /// rtype is "fr" on both branches; only a non-empty userID selects the subscription path and
    /// adds userID. Neither branch signs the request.
    /// </summary>
    public static void HomePageData(string userID, OnRequestDone success, OnRequestError error)
    {
        string url;
        if (!String.IsNullOrEmpty(userID))
        {
            Dictionary<string, string> ps = new Dictionary<string, string>();
            ps["rtype"] = "fr";
            ps["userID"] = userID;
            url = WWWHelper.getUrlWithParas(Constants.GetBelteTecDomain() + "/subscribe/allVideos", ps);
        } else {
            Dictionary<string, string> ps = new Dictionary<string, string>();
            ps["rtype"] = "fr";
            url = WWWHelper.getUrlWithParas(Constants.GetBelteTecDomain() + "/recommand/recommandonly/videos4kr", ps);
        }
        Instance.StartHttp(WWWHelper.Instance.GET(url, success, error));
    }

    /// <summary>
    /// Builds the shared rtype and paging fields once, then adds userID only for the subscription
    /// path. page + "" turns the int into its decimal text, so 3 becomes "3". This is the only call
    /// here that uses the timeout GET.
    /// </summary>
    public static void HomePageDataPaging(string userID, int page, int count, OnRequestDone success, OnRequestError error)
    {
        string url;
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["rtype"] = "fr";
        ps["pn"] = page + "";
        ps["pl"] = count + "";
        if (!String.IsNullOrEmpty(userID))
        {
            ps["userID"] = userID;
            url = WWWHelper.getUrlWithParas(Constants.GetBelteTecDomain() + "/subscribe/allVideos", ps);
        } else {
            url = WWWHelper.getUrlWithParas(Constants.GetBelteTecDomain() + "/recommand/recommandonly/videos4kr", ps);
        }
        Instance.StartHttp(WWWHelper.Instance.GETByTimeout(url, success, error));
    }

    /// <summary>
    /// Uses the same branching as HomePageData, but with rtype "sr".
    /// </summary>
    public static void SubscribePageData(string userID, OnRequestDone success, OnRequestError error)
    {
        string url;
        if (!String.IsNullOrEmpty(userID))
        {
            Dictionary<string, string> ps = new Dictionary<string, string>();
            ps["rtype"] = "sr";
            ps["userID"] = userID;
            url = WWWHelper.getUrlWithParas(Constants.GetBelteTecDomain() + "/subscribe/allVideos", ps);
        } else {
            Dictionary<string, string> ps = new Dictionary<string, string>();
            ps["rtype"] = "sr";
            url = WWWHelper.getUrlWithParas(Constants.GetBelteTecDomain() + "/recommand/recommandonly/videos4kr", ps);
        }
        Instance.StartHttp(WWWHelper.Instance.GET(url, success, error));
    }

    /// <summary>
    /// The paged form of SubscribePageData. It builds the same fields as HomePageDataPaging with
    /// rtype "sr", but starts the untimed GET.
    /// </summary>
    public static void SubscribePageDataPaging(string userID, int page, int count, OnRequestDone success, OnRequestError error)
    {
        string url;
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["rtype"] = "sr";
        ps["pn"] = page + "";
        ps["pl"] = count + "";
        if (!String.IsNullOrEmpty(userID))
        {
            ps["userID"] = userID;
            url = WWWHelper.getUrlWithParas(Constants.GetBelteTecDomain() + "/subscribe/allVideos", ps);
        } else {
            url = WWWHelper.getUrlWithParas(Constants.GetBelteTecDomain() + "/recommand/recommandonly/videos4kr", ps);
        }
        Instance.StartHttp(WWWHelper.Instance.GET(url, success, error));
    }

    /// <summary>
    /// Always uses the recommendation path with only pn and pl, and sends no rtype or user id.
    /// </summary>
    public static void RecommandPageData(OnRequestDone success, OnRequestError error, int pn = 1,  int pl = 20)
    {
        string url;
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["pn"] = pn + "";
        ps["pl"] = pl + "";
        url = WWWHelper.getUrlWithParas(Constants.GetBelteTecDomain() + "/recommand/recommandonly/videos4kr", ps);
        Instance.StartHttp(WWWHelper.Instance.GET(url, success, error));
    }

    /// <summary>
    /// When userID is null or empty, no request starts and neither delegate is called, so a caller
    /// waiting on a callback must handle that case itself.
    /// </summary>
    public static void ChannelData(string userID, OnRequestDone success, OnRequestError error, int pn = 1,  int pl = 20)
    {
        if (!String.IsNullOrEmpty(userID)){
            string url;
            Dictionary<string, string> ps = new Dictionary<string, string>();
            ps["userID"] = userID;
            ps["pn"] = pn + "";
            ps["pl"] = pl + "";
            url = WWWHelper.getUrlWithParas(Constants.GetBelteTecDomain() + "/subscribe/singleChannelVideos", ps);
            Instance.StartHttp(WWWHelper.Instance.GET(url, success, error));
        }
    }

    /// <summary>
    /// The seconds value is sent twice, as seconds and as quitPoint. percent is formatted with N2
    /// under the current culture, so 0.456f becomes "0.46" here but "0,46" under a comma-decimal
    /// culture, and that exact text is what gtk signs.
    /// </summary>
    public static void ReportPlayLogPlayVideoOldVersion(string videoID, int seconds, float percent, OnRequestDone success = null, OnRequestError error = null)
    {

        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["userID"] = GetAcessUserID();
        ps["videoID"] = videoID;
        ps["platform"] = GlobalConfig.Platform;
        ps["seconds"] = seconds.ToString();
        ps["quitPoint"] = seconds.ToString();
        ps["percent"] = string.Format("{0:N2}", percent);
        ps["clientverion"] = GlobalConfig.ClientVersion;
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["gtk"] = ComputeGtk(ps);
        string url = Constants.GetBelteTecDomain() + "/playlog/playVideo";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));

    }

    /// <summary>
    /// Reports watching through the info object. boxId and boxType are added together, and only
    /// when boxId is non-empty, so a boxType without a boxId is dropped. The + "" conversions use
    /// each field's ToString, and percent gets the same culture-dependent N2 formatting as the
    /// older report.
    /// </summary>
    public static void ReportPlayLogPlayVideo(HistoryUploadVO info, OnRequestDone success = null, OnRequestError error = null)
    {

        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["userID"] = GetAcessUserID();
        ps["platform"] = GlobalConfig.Platform;
        ps["clientverion"] = GlobalConfig.ClientVersion;
        ps["timestamp"] = CommonUtils.currentUnixTime();
        if (!string.IsNullOrEmpty(info.boxId))
        {
            ps["boxId"] = info.boxId + "";
            ps["boxType"] = info.boxType + "";
        }
        ps["seq"] = info.seq + "";
        ps["objType"] = info.objType + "";
        ps["objId"] = info.objId + "";
        ps["seconds"] = info.seconds.ToString();
        ps["percent"] = string.Format("{0:N2}", info.percent);
        ps["gtk"] = ComputeGtk(ps);
        string url = Constants.GetBelteTecDomain() + "/v1/pro/his/watch";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));

    }


    /// <summary>
    /// A null video starts no request and calls neither delegate. No timestamp or user id is
    /// included, so gtk covers only the video fields and the identity fields.
    /// </summary>
    public static void GetAliPlayInfo(ContentItemVO video, OnRequestDone success, OnRequestError error)
    {
        if (video != null)
        {
            Dictionary<string, string> ps = new Dictionary<string, string>();
            ps["vid"] = video.videoID;
            ps["transcodingType"] = video.isParanoma.ToString();//视频类型 0-普通视频 1-vr视频
            ps["encodingType"] = video.encodingType.ToString();
            ps["sharding"] = video.sharding.ToString();
            ps["guid"] = GetGuid();
            ps["platform"] = GlobalConfig.Platform;
            ps["clientverion"] = GlobalConfig.ClientVersion;
            ps["gtk"] = ComputeGtk(ps);
            string url = Constants.GetBelteTecDomain() + "/video/getPlayUrl";
            Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
        }
    }

    /// <summary>
    /// categoryID is sent only when it is positive and entryVideoID only when it is non-empty, so
    /// an id of 0 or less sends no category context. error defaults to null.
    /// </summary>
    public static void GetNextVideo(int CategoryID, string videoID, string entryVideoID, OnRequestDone success, OnRequestError error = null)
    {
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["videoID"] = videoID;
        if (CategoryID > 0)
        {
            ps["categoryID"] = CategoryID.ToString();
        }
        if (!String.IsNullOrEmpty(entryVideoID))
        {
            ps["entryVideoID"] = entryVideoID;
        }
        ps["guid"] = GetGuid();
        ps["accessUserID"] = GetAcessUserID();
        ps["platform"] = GlobalConfig.Platform;
        ps["clientverion"] = GlobalConfig.ClientVersion;
        ps["gtk"] = ComputeGtk(ps);

        string url = Constants.GetBelteTecDomain() + "/recommand/recommandonly/next";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
    }

    /// <summary>
    /// Follows the same optional-field rules as GetNextVideo, aimed at the previous path. It also
    /// logs the URL, the category and the entry id.
    /// </summary>
    public static void GetPreviousVideo(int CategoryID, string videoID, string entryVideoID, OnRequestDone success, OnRequestError error = null)
    {
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["videoID"] = videoID;
        if (CategoryID > 0)
        {
            ps["categoryID"] = CategoryID.ToString();
        }
        if (!String.IsNullOrEmpty(entryVideoID))
        {
            ps["entryVideoID"] = entryVideoID;
        }
        ps["guid"] = GetGuid();
        ps["accessUserID"] = GetAcessUserID();
        ps["platform"] = GlobalConfig.Platform;
        ps["clientverion"] = GlobalConfig.ClientVersion;
        ps["gtk"] = ComputeGtk(ps);

        string url = Constants.GetBelteTecDomain() + "/recommand/recommandonly/previous";
        Debug.Log("GetPreviousVideo url:" + url + "|CategoryID:" + CategoryID + "|entryVideoID" + entryVideoID);
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
    }

    /// <summary>
    /// Requests play data from a separate play service instead of the Constants domain. The request
    /// is signed with ComputeMd5 over method, path, time and a fixed value, and the response is
    /// unwrapped before success is called. An empty vid starts nothing and calls neither delegate.
    /// </summary>
    public static void GetPlayInfo(string vid, OnRequestDone success, OnRequestError error)
    {
        if (!String.IsNullOrEmpty(vid))
        {
            // A single timestamp is read and reused for both the signature and the _t_ field, so
            // both carry the same time. This local hides the static currentTime field, which is
            // left unchanged.
            string currentTime = CommonUtils.currentUnixTime();
            // The path passed to ComputeMd5 matches the path of the URL built below. Changing one
            // without the other makes the signed path differ from the requested one.
            string md5 = CommonUtils.ComputeMd5("GET", "/common/v5/play", currentTime, "YOUR_PLAY_API_SECRET");
            Dictionary<string, string> ps = new Dictionary<string, string>();
            ps["id"] = vid;
            ps["ctype"] = "21";
            ps["encode"] = "1";
            ps["ver"] = "1.0";
            ps["format"] = "1,5,6,7";
            ps["did"] = "YOUR_DEVICE_ID";
            ps["guid"] = "YOUR_DEVICE_ID";
            ps["operator"] = "ios";
            ps["network"] = "WIFI";
            ps["pid"] = "YOUR_PLAY_API_PID";
            ps["_t_"] = currentTime;
            ps["_e_"] = "md5";
            ps["_s_"] = md5;
            string url = WWWHelper.getUrlWithParas("http://play-api.example/common/v5/play", ps);
            Instance.StartHttp(WWWHelper.Instance.GET(url,
                (string msg) =>
                {
                    // Each failure branch logs and passes the raw response text, possibly empty,
                    // to error, never the decrypted form.
                    if (string.IsNullOrEmpty(msg))
                    {
                        Debug.LogError("url return is empty! url:" + url);
                        error(msg);
                        return;
                    }

                    // The body is JSON whose data field holds encrypted text; JsonMapper maps it
                    // onto Data before that field is checked.
                    Data data = JsonMapper.ToObject<Data>(msg);
                    if (string.IsNullOrEmpty(data.data))
                    {
                        Debug.LogError("data.data is null:" + data.data + ",msg:" + msg);
                        error(msg);
                        return;
                    }
                    // An empty string after AESDecrypt counts as failure, so success receives only
                    // non-empty decrypted text.
                    string str = AESHelper.AESDecrypt(data.data);
                    if (string.IsNullOrEmpty(str))
                    {
                        Debug.LogError("data is null after AESDecypt");
                        error(msg);
                        return;
                    }
                    success(str);
                },
                (string msg) =>
                {
                    // Transport errors from WWWHelper are forwarded unchanged.
                    error(msg);
                }
                ));
        }
    }

    /// <summary>
    /// Runs the request coroutine on this component, so it lives only as long as the host
    /// GameObject; Unity stops a coroutine when its object is destroyed.
    /// </summary>
    public void StartHttp(IEnumerator task)
    {
        StartCoroutine(task);
    }

    /// <summary>
    /// Read from the user manager on each request, so a change to the guid is picked up by the next
    /// call.
    /// </summary>
    public static string GetGuid()
    {
        string guid = GalnetixUserManager.Instance.guid;
        return guid;
    }

    /// <summary>
    /// Returns Unity's SystemInfo.deviceModel; PlayLogPro is its only caller here.
    /// </summary>
    public static string GetDevice()
    {
        string device = SystemInfo.deviceModel;

        return device;
    }

    /// <summary>
    /// GetPlatform and GetClientVersion are thin wrappers over GlobalConfig. Some methods read
    /// GlobalConfig directly and get the same values.
    /// </summary>
    public static string GetPlatform()
    {
        return GlobalConfig.Platform;
    }

    public static string GetClientVersion()
    {
         return GlobalConfig.ClientVersion;
    }

    /// <summary>
    /// Builds a token from the clock. It joins a random three-digit prefix, the current Unix
    /// seconds shifted by Constants.diffTime and a random three-digit suffix, then encodes the
    /// result through a Java DesHelper class reached with AndroidJavaClass. It therefore works only
    /// where Unity's Android Java bridge is available.
    /// </summary>
    public static string getGtk()
    {
        System.DateTime startTime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
        // The 1970 DateTime has unspecified kind, so ToLocalTime treats it as UTC and shifts it to
        // local time. Subtracting it from local now then gives seconds since the Unix epoch
        // whatever the time zone.
        startTime = startTime.ToLocalTime();
        // For example, a local stamp of 1000 with diffTime 10 gives 1010, and the int cast drops
        // the fractional second.
        int stamp = (int)(DateTime.Now.ToLocalTime().Subtract(startTime).TotalMilliseconds / 1000) + Constants.diffTime;
        System.Random random = new System.Random();
        // Random.Next(100, 999) returns 100 to 998, so each part is exactly three digits; "123" +
        // "1010" + "456" gives "1231010456".
        string p = random.Next(100, 999).ToString() + stamp.ToString() + random.Next(100, 999).ToString();
        var jc = new AndroidJavaClass("utils.com.deshelper.DesHelper");
        string gtk = jc.CallStatic<string>("encode", p);
        return gtk;
    }

    /// <summary>
    /// Fetches the server's seconds and stores their offset from the local clock in
    /// Constants.diffTime, which getGtk adds to every stamp. It must complete before getGtk-signed
    /// calls such as PlayLog for their stamps to follow server time. For example, server 5000 and
    /// local 4990 give diffTime 10.
    /// </summary>
    public static void GetSystemTime(OnRequestDone success, OnRequestError error)
    {
        string url = Constants.GetBelteTecDomain() + "/test/seconds";
        Instance.StartHttp(WWWHelper.Instance.GET(url,
                (string msg) =>
                {
                    // An empty reply is treated as an error, and diffTime is left unchanged.
                    if (string.IsNullOrEmpty(msg))
                    {
                        Debug.LogError("url return is empty! url:" + url);
                        error(msg);
                        return;
                    }
                    SystemTime m = JsonMapper.ToObject<SystemTime>(msg);
                    Debug.Log("CURRENT: " + m.seconds);

                    // Uses the same local-epoch arithmetic as getGtk, so the offset lines up
                    // exactly when getGtk adds it back.
                    System.DateTime startTime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
                    startTime = startTime.ToLocalTime();
                    var stamp = (int)(DateTime.Now.ToLocalTime().Subtract(startTime).TotalMilliseconds / 1000);
                    Debug.Log(stamp);

                    // Overwrites any earlier offset. success receives the raw response, not the
                    // parsed time.
                    Constants.diffTime = m.seconds - stamp;
                    Debug.Log(Constants.diffTime);
                    success(msg);

                },
                (string msg) =>
                {
                    error(msg);
                }
                ));
    }

    //获取直播在线状态
    public static void GetLiveStream(string zid, OnRequestDone success, OnRequestError error)
    {
        // Queries by zid only; no user id is sent.
        string url = Constants.GetBelteTecDomain() + "/live/stream";
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["zid"] = zid;
        ps["guid"] = GetGuid();
        ps["platform"] = GlobalConfig.Platform;
        ps["clientverion"] = GlobalConfig.ClientVersion;
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["gtk"] = ComputeGtk(ps);

        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
    }

    //上报直播在线状态
    public static void GetLiveStatus(string zid, string status, string seconds, OnRequestDone success, OnRequestError error)
    {
        // Reports a live status change. status and seconds are caller-supplied strings sent
        // verbatim, alongside the app start time converted with ToString.
        string url = Constants.GetBelteTecDomain() + "/playlog/playLive";

        Dictionary<string, string> ps = new Dictionary<string, string>();

        ps["userID"] = GetAcessUserID();
        ps["zid"] = zid;
        ps["status"] = status;
        ps["seconds"] = seconds;
        ps["appStartTime"] = GalnetixApp.getAppStartTime().ToString();
        ps["guid"] = GetGuid();
        ps["platform"] = GlobalConfig.Platform;
        ps["clientverion"] = GlobalConfig.ClientVersion;
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["gtk"] = ComputeGtk(ps);

        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
    }

    //获取直播详情
    public static void GetLiveVideoDetail(string zid, OnRequestDone success, OnRequestError error)
    {
        // Sends the same fields as GetLiveStream, aimed at the detail path.
        string url = Constants.GetBelteTecDomain() + "/live/detail";
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["zid"] = zid;
        ps["guid"] = GetGuid();
        ps["platform"] = GlobalConfig.Platform;
        ps["clientverion"] = GlobalConfig.ClientVersion;
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["gtk"] = ComputeGtk(ps);

        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
    }

    //获取直播房地址之最新直播详情
    public static void GetLiveHouseNewestDetail(OnRequestDone success, OnRequestError error)
    {
        string url = Constants.GetBelteTecDomain() + "/livehouse/findNewest";
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["platform"] = GlobalConfig.Platform;
        ps["clientverion"] = GlobalConfig.ClientVersion;
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["gtk"] = ComputeGtk(ps);
        // userID is set after gtk is computed, so its value is sent but is not among the signed
        // values.
        ps["userID"] = GetAcessUserID();

        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
    }

    //获取直播房上报
    public static void GetLiveHouseStatus(string lhID, string status, OnRequestDone success, OnRequestError error)
    {
        // Works like GetLiveStatus but is keyed by lhID, and seconds is always "0".
        string url = Constants.GetBelteTecDomain() + "/livehouse/report";

        Dictionary<string, string> ps = new Dictionary<string, string>();

        ps["userID"] = GetAcessUserID();
        ps["lhID"] = lhID;
        ps["status"] = status;
        ps["seconds"] = "0";
        ps["appStartTime"] = GalnetixApp.getAppStartTime().ToString();
        ps["guid"] = GetGuid();
        ps["platform"] = GlobalConfig.Platform;
        ps["clientverion"] = GlobalConfig.ClientVersion;
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["gtk"] = ComputeGtk(ps);

        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
    }

    /// <summary>
    /// Password login. The passport is DES-encrypted and the password MD5-hashed before they are
    /// stored, so gtk signs the transformed values. The captcha pair is added only when both key
    /// and code are non-empty, so supplying just one sends neither. It uses the WithHeaders POST,
    /// so the success delegate has the headers-carrying type.
    /// </summary>
    public static void LoginByPwd(string passport, string pwd, string captchaCode, string captchaKey, OnRequestWithHeadersDone success, OnRequestError error)
    {
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["platform"] = GlobalConfig.Platform;
        ps["clientverion"] = GlobalConfig.ClientVersion;
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["loginType"] = "passport_pwd";
        ps["passport"] = DesEncrypt(passport);
        ps["password"] = CommonUtils.MD5Encrypt(pwd);
        if (!string.IsNullOrEmpty(captchaKey) && !string.IsNullOrEmpty(captchaCode)) {
            ps["captchaKey"] = captchaKey;
            ps["captchaCode"] = captchaCode;
        }
        ps["gtk"] = ComputeGtk(ps);
        string url = Constants.GetBelteTecDomain() + "/galnetix/user/login";

        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOutWithHeaders(url, ps, success, error));
    }

    public static void RefreshCaptcha(OnRequestDone success, OnRequestError error)
    {
        // Sends identity fields only, with no captcha key or user id.
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["platform"] = GlobalConfig.Platform;
        ps["clientverion"] = GlobalConfig.ClientVersion;
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["gtk"] = ComputeGtk(ps);
        string url = Constants.GetBelteTecDomain() + "/galnetix/user/refreshCaptcha";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));

    }

    public static void GetBullets(OnRequestDone success, OnRequestError error)
    {
        // Sends identity fields only, with no user id.
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["platform"] = GlobalConfig.Platform;
        ps["clientverion"] = GlobalConfig.ClientVersion;
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["gtk"] = ComputeGtk(ps);
        string url = Constants.GetBelteTecDomain() + "/discover/getBullets";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
    }


    /// <summary>
    /// Sends ytid from player prefs in place of a user id. GetYtid yields an empty string when
    /// nothing is stored, and that empty value is then sent and signed.
    /// </summary>
    public static void GetUserIdentity(OnRequestDone success, OnRequestError error)
    {
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["platform"] = GlobalConfig.Platform;
        ps["ytid"] = GetYtid();
        ps["clientverion"] = GlobalConfig.ClientVersion;
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["gtk"] = ComputeGtk(ps);
        string url = Constants.GetBelteTecDomain() + "/v1/vip/info";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));

    }
    /// <summary>
    /// Sends stoken and ptoken from player prefs, each only when it is non-empty, so with neither
    /// stored the request carries only identity fields. Like LoginByPwd, it uses the WithHeaders
    /// POST.
    /// </summary>
    public static void RefreshUserState(OnRequestWithHeadersDone success, OnRequestError error)
    {
        string stoken = GetStoken();
        string ptoken = GetPtoken();

        Dictionary<string, string> ps = new Dictionary<string, string>();
        if (!string.IsNullOrEmpty(stoken))
        {
            ps["stoken"] = GetStoken();
        }
        if (!string.IsNullOrEmpty(ptoken))
        {
            ps["ptoken"] = GetPtoken();
        }
        ps["platform"] = GlobalConfig.Platform;
        ps["clientverion"] = GlobalConfig.ClientVersion;
        ps["guid"] = GetGuid();
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["gtk"] = ComputeGtk(ps);
        string url = Constants.GetBelteTecDomain() + "/galnetix/user/verifyCookie";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOutWithHeaders(url, ps, success, error));

    }

    /// <summary>
    /// jsoncallback is the literal text "false". Like the other fields it is a string, and it is
    /// signed with them.
    /// </summary>
    public static void GetVideoInfoById(string videoId, OnRequestDone success, OnRequestError error)
    {
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["vid"] = videoId;
        ps["jsoncallback"] = "false";
        ps["platform"] = GetPlatform();
        ps["clientverion"] = GetClientVersion();
        ps["guid"] = GetGuid();
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["gtk"] = ComputeGtk(ps);
        string url = Constants.GetBelteTecDomain() + "/video/getVideoByVid";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
    }

    /// <summary>
    /// Reads the ytid= entry through CommonUtils with an empty default. Both null and empty
    /// collapse to string.Empty, so callers never receive null.
    /// </summary>
    public static string GetYtid()
    {
        string ytid = CommonUtils.GetStringPlayerPrefs("ytid=", string.Empty);
        return string.IsNullOrEmpty(ytid) ? string.Empty : ytid;
    }

    /// <summary>
    /// Concatenates guid and platform with no separator, so guid "abc" and platform "2" give
    /// "abc2".
    /// </summary>
    public static string GetUidPlatform()
    {
        string uid = GetGuid();
        string platform = GetPlatform();
        return uid + platform;
    }


    /**
     *  P_pck_rm
     */
    public static string GetPtoken()
    {
        // Applies the same null-to-empty rule as GetYtid to the P_pck_rm= entry, which
        // RefreshUserState sends as ptoken.
        string token = CommonUtils.GetStringPlayerPrefs("P_pck_rm=", string.Empty);
        return string.IsNullOrEmpty(token) ? string.Empty : token;
    }

    /**
    *  P_sck
    */
    public static string GetStoken()
    {
        // Applies the same rule to the P_sck= entry, which RefreshUserState sends as stoken.
        string token = CommonUtils.GetStringPlayerPrefs("P_sck=", string.Empty);
        return string.IsNullOrEmpty(token) ? string.Empty : token;
    }

    // 获取站内栏目
    public static void GetCategoryContentById(string categoryId, OnRequestDone success = null, OnRequestError error = null)
    {
        // Both delegates default to null, so a call without them gets no result back.
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["categoryId"] = categoryId;
        ps["guid"] = GetGuid();
        ps["platform"] = GlobalConfig.Platform;
        ps["clientverion"] = GlobalConfig.ClientVersion;
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["gtk"] = ComputeGtk(ps);
        string url = Constants.GetBelteTecDomain() + "/category/getCategoryContent";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));

    }
    public static void GetMovieLibraryContentById(string categoryId, OnRequestDone success = null, OnRequestError error = null)
    {
        // The categoryId argument is sent under the key showId, to the movie-library show path.
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["showId"] = categoryId;
        ps["guid"] = GetGuid();
        ps["platform"] = GlobalConfig.Platform;
        ps["clientverion"] = GlobalConfig.ClientVersion;
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["gtk"] = ComputeGtk(ps);
        string url = Constants.GetBelteTecDomain() + "/v1/ykmedia/getShow";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));

    }

    //获取配置
    public static void GetJsonConfig(OnRequestDone success = null, OnRequestError error = null)
    {
        // Fetches the bootstrap JSON config with identity fields only. As in the content-by-id
        // calls, its delegates default to null.
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["platform"] = GlobalConfig.Platform;
        ps["clientverion"] = GlobalConfig.ClientVersion;
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["gtk"] = ComputeGtk(ps);
        string url = Constants.GetBelteTecDomain() + "/v1/global/getBootstrapJsonConfig";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));

    }
}
