/*
 * Sends analytics events through Umeng.Analytics.Event and builds play-history and play-log
 * uploads for HttpAPIManager, all through static members. Most Report methods fire one event with
 * a fixed event id and the caller's key. ReportPlayHistory picks a box, seq, seconds and percent
 * according to which GalnetixDataManager category flag is set, then uploads and sends a
 * notification from the callback. ReportProPlayLog reads timing state that callers fill earlier
 * through SetEnterTime and SetStartTime, adds quit time, seek point, resolution and network type
 * itself, sends it, then clears that state for the next playback.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using WelriRex;
using LorsaNex;
using OneSdk;

public class GalnetixReportManager
{

    /// <summary>
    /// Maps category id strings to key names. GetVodVVKeyByCategoryId reads it through the indexer,
    /// so only ids listed here can be looked up.
    /// </summary>
    private static Dictionary<string, string> vodvvkeymap = new Dictionary<string, string>(){
        {"71", "JingXuan"},
        {"-1", "TuiJian"},
        {"39", "ZuiRe"},
        {"40", "MeiNv"},
        {"41", "MingXing"},
        {"42", "ZongYi"},
        {"43", "JiXian"},
        {"44", "KongBu"},
        {"45", "YouXi"},
        {"46", "QiChe"},
        {"47", "LvXing"},
        {"48", "YouLeChang"}
    };

    private static string GetUtf8(string s){
        // Takes the bytes of s in the platform default encoding and decodes them as UTF-8, so the
        // result equals the input only when the default encoding is UTF-8 or the text is plain
        // ASCII.
        byte[] utf8 = System.Text.Encoding.Default.GetBytes(s);
        s = Encoding.UTF8.GetString(utf8);
        return s;
    }

    private static string GetVodVVKeyByCategoryId(string id)
    {
        // The indexer throws KeyNotFoundException for an id missing from vodvvkeymap, so in that
        // case nothing is logged or returned.
        Debug.Log(vodvvkeymap[id]);
        return vodvvkeymap[id];
    }

    public static void ReportBackToHome()
    {
        // Uses the same StartHome event id as ReportStartHome, so back2home, fromHome and
        // fromVideo arrive as values of one event.
        string value = "back2home";
        Umeng.Analytics.Event(StartHome,value);
    }

    public static void ReportStartHome(bool fromHome = true)
    {
        // The value starts as fromVideo and becomes fromHome only when fromHome is true, which is
        // also the default when the argument is omitted.
        string value = "fromVideo";
        if(fromHome)
        {
            value = "fromHome";
        }
        Umeng.Analytics.Event(StartHome,value);
    }

    private const string VodVV = "VodVV";
    private const string SubVodVV = "SubVodVV";
    private const string StartHome = "BeltetecHome";
    private const string LiveTrailerVV = "LiveTrailerVV";

    public static void ReportVodVV(string key)
    {
        // Reports the key twice under the same VodVV id: once as a plain event value and once as a
        // one-entry attribute map {VodVV: key}, so each call sends two events.
        Umeng.Analytics.Event(VodVV, key);
        string id = VodVV;
        string eventName = key;
        Dictionary<string, string> keyValuePair = new Dictionary<string, string>();
        keyValuePair.Add(id, eventName);
        Umeng.Analytics.Event(VodVV, keyValuePair);
    }
    public static void ReportLiveTrailerVodVV(string key)
    {
        // Same double report as ReportVodVV, under the LiveTrailerVV id.
        Umeng.Analytics.Event(LiveTrailerVV, key);
        string id = LiveTrailerVV;
        string eventName = key;
        Dictionary<string, string> keyValuePair = new Dictionary<string, string>();
        keyValuePair.Add(id, eventName);
        Umeng.Analytics.Event(LiveTrailerVV, keyValuePair);
    }

    public static void ReportPlayHistoryOldVersion()
    {
        // Skips the upload when nothing is playing or the duration is below 0.1, which also keeps
        // the division below away from a zero duration.
        if (LorsaNexManager.CurrentPlayVideo == null)
        {
            return;
        }
        if (LorsaNexManager.CurrentPlayVideo.duration < 0.1)
        {
            return;
        }

        ContentItemVO currentPV = LorsaNexManager.CurrentPlayVideo;
        string vid = currentPV.videoID;
        int duration = SingletonMono<LorsaNexManager>.Instance.GetPlaySeconds();
        // pt is played seconds over the video's duration, divided before the float cast and not
        // clamped here, unlike percent in ReportPlayHistory.
        float pt = (float)(duration / currentPV.duration);

        HttpAPIManager.ReportPlayLogPlayVideoOldVersion(vid, duration, pt, null, null);
    }

    public static void ReportPlayHistory(ContentItemVO videoVO = null)
    {
        // With no argument the video saved in CurrentVideoForHistoryReport is used; if that is
        // null too, nothing is uploaded.
        if (videoVO == null)
        {
            //收到VideoStop的时候，使用下记录的视频进行播放，否则用当前播放的视频
            videoVO = LorsaNexManager.CurrentVideoForHistoryReport;
        }
        if (videoVO == null)
        {
            return;
        }

        HistoryUploadVO vo = new HistoryUploadVO();

        // The category flags are tested in this order and the first one set wins: history, live,
        // local, search result, otherwise the active category. Local playback returns without
        // uploading.
        if (GalnetixDataManager.useHistoryCategory) //使用观看历史视频信息上传
        {
            ContentItemVO consultPgCat = GalnetixDataManager.currentHistoryContentVO;
            // Live items carry no box: boxId null, boxType -1 and seq 0. Percent stays 0 except
            // for LIVE_PLAYBACK items with a positive duration, where it is played seconds over
            // duration capped at 1, so playing past the end still reports 1.
            if (videoVO.isLive) //直播视频播放历史上传
            {
                vo.boxId = null;
                vo.boxType = -1;
                vo.seq = 0;
                vo.objType = videoVO.type;//mix.type可以判断是视频还是直播
                vo.objId = videoVO.data.id;
                vo.seconds = SingletonMono<LorsaNexManager>.Instance.GetPlaySeconds();
                vo.percent = 0.0;

                if (videoVO.liveStatus == ContentItemVO.LIVE_PLAYBACK)
                {
                    if (videoVO.duration > 0)
                    {
                        vo.percent = Mathf.Min((float)(vo.seconds / videoVO.duration), 1f);
                    }
                    else
                    {
                        vo.percent = 0.0;
                    }
                }
            }
            else //普通视频播放历史上传
            {
                // Ordinary videos in the history view take box type and id from
                // currentHistoryContentVO, which is dereferenced here without a null check.
                vo.boxType = consultPgCat.type;
                vo.boxId = consultPgCat.data.id;
                if (string.IsNullOrEmpty(videoVO.data.seq))//第一次播放此视频的时候，data里的seq是空的，需要手动赋值0
                {
                    vo.seq = 0;
                }
                else
                {
                    // TryParse leaves vo.seq at 0 when seq is not a number.
                    int.TryParse(videoVO.data.seq, out vo.seq);
                }
                vo.objType = videoVO.type;
                vo.objId = videoVO.data.id;
                vo.seconds = SingletonMono<LorsaNexManager>.Instance.GetPlaySeconds();
                vo.percent = videoVO.duration > 0 ? Mathf.Min((float)(vo.seconds / videoVO.duration), 1f) : 0.0;
            }
        }
        else if (GalnetixDataManager.useLiveCategory) //使用直播历史视频信息上传
        {
            if (videoVO.isLive) //直播视频播放历史上传
            {
                vo.boxId = null;
                vo.boxType = -1;
                vo.seq = 0;
                vo.objType = videoVO.type;//mix.type可以判断是视频还是直播
                vo.objId = videoVO.data.id;
                vo.seconds = SingletonMono<LorsaNexManager>.Instance.GetPlaySeconds();
                vo.percent = 0.0;
                if (videoVO.liveStatus == ContentItemVO.LIVE_PLAYBACK)
                {
                    if (videoVO.duration > 0)
                    {
                        vo.percent = Mathf.Min((float)(vo.seconds / videoVO.duration), 1f);
                    }
                    else
                    {
                        vo.percent = 0.0;
                    }
                }
            }
            else //普通视频播放历史上传
            {
                // In the live category even ordinary videos are uploaded without a box, unlike the
                // history branch.
                vo.boxId = null;
                vo.boxType = -1;
                vo.seq = 0;
                vo.objType = videoVO.type;
                vo.objId = videoVO.data.id;
                vo.seconds = SingletonMono<LorsaNexManager>.Instance.GetPlaySeconds();
                vo.percent = videoVO.duration > 0 ? Mathf.Min((float)(vo.seconds / videoVO.duration), 1f) : 0.0;
            }
        }
        else if (GalnetixDataManager.useLocalCategory) //本地视频不上传历史记录
        {
            return;
        }
        else if (GalnetixDataManager.useSearchResultCategory) //搜索结果视频的历史上传操作
        {
            // Tidbit results report the page's entry item instead of videoVO, with seconds and
            // percent fixed at 0.
            if (videoVO.isTidbit)
            {
                ContentItemVO contentVO = PagePlayVideo.entryContentItemVO;
                vo.boxId = null;
                vo.boxType = -1;
                vo.seq = 0;
                vo.objType = contentVO.type;
                vo.objId = contentVO.data.id;
                vo.seconds = 0;
                vo.percent = 0.0;
            }
            else
            {
                // Here a live item is recognised by type 1 rather than isLive, and percent is
                // computed without a duration check.
                if (videoVO.type == 1)//直播视频播放历史上传
                {
                    vo.boxId = null;
                    vo.boxType = -1;
                    vo.seq = 0;
                    vo.objType = videoVO.type;//mix.type可以判断是视频还是直播
                    vo.objId = videoVO.data.id;
                    vo.seconds = SingletonMono<LorsaNexManager>.Instance.GetPlaySeconds();
                    vo.percent = Mathf.Min((float)(vo.seconds / videoVO.duration), 1f);
					
                }
                else//普通视频播放历史上传
                {
                    // Ordinary search results take their box from the currently active category.
                    ContentItemVO consultPgCat = GalnetixDataManager.currentActiveCategory.categoryInfo;
                    vo.boxType = consultPgCat.type;
                    vo.boxId = consultPgCat.data.id;
                    if (string.IsNullOrEmpty(videoVO.data.seq))//第一次播放此视频的时候，data里的seq是空的，需要手动赋值0
                    {
                        vo.seq = 0;
                    }
                    else
                    {
                        // int.Parse throws on a non-numeric seq, whereas the history branch uses
                        // TryParse and falls back to 0.
                        vo.seq = int.Parse(videoVO.data.seq);
                    }
                    vo.objType = videoVO.type;
                    vo.objId = videoVO.data.id;
                    vo.seconds = SingletonMono<LorsaNexManager>.Instance.GetPlaySeconds();
                    vo.percent = Mathf.Min((float)(vo.seconds / videoVO.duration), 1f);
                }
            }
        }
        else //正常使用分类视频播放历史上传
        {
            // Default path: the box comes from the active category and percent is played seconds
            // over duration, capped at 1.
            ContentItemVO consultPgCat = GalnetixDataManager.currentActiveCategory.categoryInfo;
            vo.boxType = consultPgCat.type;
            vo.boxId = consultPgCat.data.id;
            if (string.IsNullOrEmpty(videoVO.data.seq))//第一次播放此视频的时候，data里的seq是空的，需要手动赋值0
            {
                vo.seq = 0;
            }
            else
            {
                vo.seq = int.Parse(videoVO.data.seq);
            }
            vo.objType = videoVO.type;
            vo.objId = videoVO.data.id;
            vo.seconds = SingletonMono<LorsaNexManager>.Instance.GetPlaySeconds();
            vo.percent = Mathf.Min((float)(vo.seconds / videoVO.duration), 1f);
        }

        // The first delegate posts ON_HISTORY_REPORT_COMPLETE through ApplicationFacade when
        // HttpAPIManager invokes it; the third argument is null.
        HttpAPIManager.ReportPlayLogPlayVideo(vo, delegate(string msg){
            ApplicationFacade.Instance.SendNotification("ON_HISTORY_REPORT_COMPLETE");
        }, null);

    }

    public static void ReportBeltetecGazeHome(string key)
    {
        Umeng.Analytics.Event("beltetecGazeHome", key);
    }

    public static void ReportBeltetecPianku(string key)
    {
        Umeng.Analytics.Event("pianku", key);
    }

    public static void ReportBeltetecAccountLogin(string key)
    {
        Umeng.Analytics.Event("account_login", key);
    }

    public static void ReportkoovrGazeVR(string key)
    {
        Umeng.Analytics.Event("beltetecGazeVR", key);
    }

    public static void ReportkoovrGazeMovie(string key)
    {
        Umeng.Analytics.Event("beltetecGazeMovie", key);
    }

    public static void ReportkoovrGaze4Gear(string key)
    {
        // Movies and movie library series go to the movie gaze event, everything else to the VR
        // gaze event. CurrentPlayVideo is read without a null check, so a video must be playing.
        if (LorsaNexManager.CurrentPlayVideo.isMovieOrMovieLibrarySeries)
        {
            Umeng.Analytics.Event("beltetecGazeMovie", key);
        } else
        {
            Umeng.Analytics.Event("beltetecGazeVR", key);
        }
    }

    public static void ReportkoovrChannelClick(string key)
    {
        Umeng.Analytics.Event("beltetecChannelClick", key);
    }

    public static void ReportkoovrAlbumClick(string key)
    {
        Umeng.Analytics.Event("beltetecAlbumClick", key);
    }

    public static void EventID_beltetecClickTab(string key)
    {
        Umeng.Analytics.Event("ClickTab", key);
    }

    public static void ReportLiveHouseViewTime(string id, int playtime)
    {
        // A zero playtime sends nothing; otherwise playtime is divided by 1000 with integer
        // truncation, so 2500 reports 2 and 999 reports 0, sent as the event's numeric value with
        // the id under the LiveHouseViewTime attribute.
        if(playtime == 0)
            return;
        Dictionary<string, string> keyValuePair = new Dictionary<string, string>();
        keyValuePair.Add("LiveHouseViewTime", id);
        Umeng.Analytics.Event("LiveHouseViewTime", keyValuePair, playtime / 1000);
    }

    /// <summary>
    /// The LiveHouse methods below share one event id and differ only in the value string.
    /// </summary>
    public static void ReportInLiveHouse()
    {
        Umeng.Analytics.Event("LiveHouse", "InLiveHouse");
    }

    public static void ReportLiveHouseCickShow()
    {
        Umeng.Analytics.Event("LiveHouse", "CickShow");
    }

    public static void ReportLiveHouseCickStopButten()
    {
        Umeng.Analytics.Event("LiveHouse", "CickStopButten");
    }

    public static void ReportLiveHouseCickstarButten()
    {
        Umeng.Analytics.Event("LiveHouse", "CickStarButten");
    }

    public static void ReportBillboardClick(string name)
    {
        Umeng.Analytics.Event("BeltetecBillboard", name);
    }

    /// <summary>
    /// Play-log session state, filled by the Set methods below, read by ReportProPlayLog and
    /// cleared by ResetProPlayLogData after each upload.
    /// </summary>
    private static string resolutionString = string.Empty;
    private static int currentTime = 0;

    /// <summary>
    /// 获取分辨率
    /// </summary>
    public static void SetResolution()
    {
        // Reads the current video size from movieCtrl, so a 1920 by 1080 video becomes the string
        // 1920x1080.
        int width = LorsaNexManager.movieCtrl.GetVideoWidth();
        int height = LorsaNexManager.movieCtrl.GetVideoHeight();
        resolutionString = string.Format("{0}x{1}", width, height);
    }

    private static int enterTime = 0;

    public static void SetEnterTime()
    {
        // enterTime and startTime are set only by their callers, not inside ReportProPlayLog, so
        // if these setters are skipped the log carries 0 for them.
        enterTime = CommonUtils.currentUnixTimeNumber();
    }

    private static int startTime = 0;

    public static void SetStartTime()
    {
        startTime = CommonUtils.currentUnixTimeNumber();
    }

    private static int quitTime = 0;

    public static void SetQuitTime()
    {
        quitTime = CommonUtils.currentUnixTimeNumber();
    }

    private static int quitPoint = 0;

    public static void SetQuitPoint()
    {
        // GetSeekPosition is divided by 1000 with integer truncation, so 65400 becomes 65.
        quitPoint = LorsaNexManager.movieCtrl.GetSeekPosition() / 1000;
    }

    private static string networktype;

    public static void SetNetWorkType()
    {
        // Carrier data is labelled 4G, LAN is labelled wifi, and every other state gives
        // NotReachable.
        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            networktype = "4G";
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            networktype = "wifi";
        }
        else if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            networktype = "NotReachable";
        }
        else
        {
            networktype = "NotReachable";
        }
    }

    /// <summary>
    /// plad播放日志
    /// </summary>
    public static void ReportProPlayLog(ContentItemVO currentVideo = null, string fromPageName = null)
    {
        // A null argument falls back to the currently playing video.
        currentVideo = currentVideo == null ? LorsaNexManager.CurrentPlayVideo : currentVideo;

        // Any exception while building or sending the log is caught and logged;
        // ResetProPlayLogData is then not reached, so the timing state is kept.
        try
        {

            if (currentVideo == null)
                return;//player可能播放的直播视频并不是videoVO类型
            string vid = currentVideo.videoID;
            string title = string.Empty;
            int pt = currentVideo.isParanoma;
            // adname names the playback source. The branches are tested in order, so a third-party
            // launch wins over every category flag, and if none matches adname stays empty and the
            // log is still sent.
            string adname = string.Empty;
            //第三方传递播放的情况
            if (currentVideo.data.isFromNative)
            {
                adname = "从第三方跳转";
            }
            else if (GalnetixDataManager.usePano360Category) //视频
            {
                adname = GalnetixDataManager.currentPano360Category.data.name;
            }
            else if (GalnetixDataManager.useCinemaCategory) //视频播放视频
            {
                adname = GalnetixDataManager.currentCinemaCategory.data.name;
            }
            else if (GalnetixDataManager.useLocalCategory) //本地视频
            {
                adname = "本地视频";
                // Only local videos send a title; every other source sends an empty one.
                title = currentVideo.videoTitle;
                Debug.LogWarning("videoTitle is ====>> " + title);
            }
            else if (GalnetixDataManager.useHistoryCategory) //历史记录视频
            {
                adname = "历史记录";
            }
            else if (GalnetixDataManager.useLiveCategory)   //直播
            {
                
                // In the live category only these three scenes are logged; any other live playback
                // returns early, without sending or resetting the timing state.
                if (LorsaNexManager.PLAY_LIVE_TRAILER_SCENE)//直播预告片页面播放 cinema
                {
                    adname = "直播预告片-预告片页";
                }
                else if (LorsaNexManager.PLAY_SCENE)//直播页面播放 cinema2
                {
                    adname = "直播";
                }
                else if (!string.IsNullOrEmpty(fromPageName) && fromPageName.Equals(typeof(PageTabLive).Name))//直播游船页面hover卡牌悬停播放 cinema3
                {
                    adname = "直播预告片-卡牌悬停播放";
                }
                else //不是以上两个直播场景就不上传了
                {
                    return;
                }
                
            }
            else if (GalnetixDataManager.useAlbumCategory)   //3G SWITCH 1-1-2 和 2-1-2统一播放日志
            {
                if (GalnetixDataManager.useTabPano360)
                {
                    adname = GalnetixDataManager.currentPano360Category.data.name + "_" + GalnetixDataManager.currentAlbum.data.name;
                }
                else if (GalnetixDataManager.useTabCinema)
                {
                    adname = GalnetixDataManager.currentCinemaCategory.data.name + "_" + GalnetixDataManager.currentAlbum.data.name;
                }
                else if(GalnetixDataManager.useTabeLive)
                {
                     adname = GalnetixDataManager.currentLiveCategory.data.name + "_" + GalnetixDataManager.currentAlbum.data.name;
                }
                else
                {
                    // With no tab flag set, an error is logged but the log is still sent with an
                    // empty adname.
                    Debug.LogError("Can not get useTabCurrent");
                }
            }
            // These setters run just before the send, so quit time, seek point, resolution and
            // network type describe the moment of reporting.
            SetResolution();
            SetNetWorkType();
            SetQuitTime();
            SetQuitPoint();
            HttpAPIManager.PlayLogPro(vid, title, pt, adname, networktype, enterTime, startTime, quitTime, quitPoint, resolutionString, null, null);
            currentTime = 0;
            // Clears the timing fields so the next playback does not reuse this session's values.
            ResetProPlayLogData();
        }
        catch
        {
            Debug.Log("ReportProPlayLog上报失败了，看看contentVO是什么" + currentVideo);
        }
    }

    private static void ResetProPlayLogData()
    {
        enterTime = 0;
        startTime = 0;
        quitTime = 0;
        quitPoint = 0;
        resolutionString = string.Empty;
    }
}
