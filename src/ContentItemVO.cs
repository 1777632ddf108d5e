/*
 * Wraps a single ContentData record and exposes its fields for lists and players, using the
 * numeric type field to pick branches: 1 video, 2 movie, 3 live, 4 album, 5 self channel, 6
 * series, 7 channel, 8 live house, 10 library series, 11 library video. Most properties pass one
 * field through, while playCount and videoThumb choose a field by type and live status. sharding,
 * encodingType and isParanoma first call data.ChooseAliVideoFileInfoToPlay, then prefer the chosen
 * file entry over values on data. The wording methods format counts and countdowns with 万 and 亿
 * units, and InitCategoryWithIdName and translateAndroidModel replace data with a new object.
 */
using System.Collections.Generic;

/// <summary>
/// Wraps one ContentData; most getters read data without a null check, so data must be set first.
/// </summary>
public class ContentItemVO
{
    /// <summary>
    /// InitCategoryWithIdName and translateAndroidModel replace this object outright, so a
    /// reference taken to the old ContentData no longer belongs to this item afterwards.
    /// </summary>
    public ContentData data;
    public string date;
    public long timestamp;
    public int lockerId;
    /// <summary>
    /// Category code read by the is* getters; within this class only the isLive setter,
    /// InitCategoryWithIdName and translateAndroidModel write it.
    /// </summary>
    public int type;
    public HistoryObject history;

    //for apphd
    public int pageCurrent;
    public int ClickItemNumber;

    public bool isLocal;

    /// <summary>
    /// Holds 0 like LIVE_HOUSE_NOT_READY, but as static readonly rather than const it is not a
    /// compile-time constant, so it cannot serve as a switch case label.
    /// </summary>
    public static readonly int LIVE_NOT_READY = 0;
    public const int LIVE_HOUSE_NOT_READY = 0;
    public const int LIVE_HOUSE_PLAYING = 1;
    public const int LIVE_HOUSE_ENDING = 2;
    public const int LIVE_HOUSE_CLOSED_CAPTIONING = 3;

    /// <summary>
    /// selectionType 1 asks for a selection view and 2 for a playlist, so at most one of
    /// needVideoSelection and needVideoPlayList is true.
    /// </summary>
    public bool needVideoSelection
    {
        get
        {
            return data.selectionType == 1;
        }
    }

    public bool needVideoPlayList
    {
        get
        {
            return data.selectionType == 2;
        }
    }
    public bool needSwitchStream
    {
        get
        {
            // Reading isParanoma calls ChooseAliVideoFileInfoToPlay, so this getter can set
            // data.aliVideoFileInfo.
            return (GlobalConfig.UseSwitchStream) && (isParanoma == 5 || isParanoma == 4);
        }
    }
    /// <summary>
    /// isMovieOrMovieLibrarySeries covers types 2 and 11, so type 10 items (isMovieLibrarySeries)
    /// do not qualify for spatial audio through this check.
    /// </summary>
    public bool needSpatialAudio
    {
        get
        {
            return GlobalConfig.UseSpatialAudio && (isMovieOrMovieLibrarySeries || isSeries || isLiveHouse);
        }
    }
    #region 去广告

    public string place
    {
        get
        {
            return data.place;
        }
    }
    #endregion

    public int tidbits
    {
        get
        {
            return data.tidbits;
        }
    }
    public bool isVideo
    {
        get
        {
            return type == 1;

        }
    }

    public bool isMovieOrMovieLibrarySeries
    {
        get
        {
            // type 11 also counts here, so these items take the movie branches in playCount and
            // videoThumb.
            return type == 2 || type == 11;

        }
    }

    public bool isLive
    {
        get
        {
            return type == 3;
        }
        set
        {
            type = 3;
        }
    }

    public bool isTidbit
    {
        get
        {
            return data.isTidbitsOfClient;
        }
    }

    public bool hasTidbit
    {
        get { return data.hasTidbitsOfClient; }
    }
    public bool isWonderfulClips
    {
        get
        {
            return data.isWonderfulClipsOfClient;
        }
    }

    public bool hasWonderfulClips
    {
        get { return data.hasWonderfulClipsOfClient; }
    }
    //是否含有予告
    public bool hasLiveTrailer
    {
        get
        {
            if (isLive)
            {
                return !string.IsNullOrEmpty(data.trailerCode);
            }
            else
            {
                return false;
            }
        }
    }
    //是否有推荐的精彩片段
    public bool hasLiveWonderfulClips
    {
        get
        {
            if (isLive)
            {
                if (data.previewRecommend != 0)
                    return true;
                else
                    return false;
            }
            else
            {
                return false;
            }
        }
    }
    public bool isAlbum
    {
        get
        {
            return type == 4;
        }
    }

    public bool isSelfChannel
    {
        get
        {
            return type == 5;
        }
    }

    public bool isSeries
    {
        get { return type == 6; }
    }

    public bool isMovieLibrarySeries
    {
        get { return type == 10; }
    }

    public bool isMovieLibraryVideo
    {
        get { return type == 11; }
    }

    public bool isChannel
    {
        get
        {
            return type == 7;
        }
    }

    public bool isLiveHouse
    {
        get
        {
            return type == 8;
        }
    }

    public bool isLocalVideo
    {
        get
        {
            // One of the few getters that tolerates a null data.
            if (data == null || data.localVideoInfo == null)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Checks data.file and its audio for null but not data itself; the channel string must equal
    /// "5.1" exactly.
    /// </summary>
    public bool isAudio51
    {
        get
        {
            if (data.file != null && data.file.audio != null)
            {
                return data.file.audio.channel == "5.1";
            }
            return false;
        }
    }

    public int sharding
    {
        get
        {
            // Resolves the file entry on every read; it returns 1 when no entry is chosen.
            data.ChooseAliVideoFileInfoToPlay();
            if (data.aliVideoFileInfo != null)
            {
                return data.aliVideoFileInfo.sharding;
            }
            return 1;
        }
    }

    /// <summary>
    /// Falls back to data.encodingType when no file entry is chosen, unlike sharding, which falls
    /// back to a fixed 1.
    /// </summary>
    public int encodingType
    {
        get
        {
            data.ChooseAliVideoFileInfoToPlay();
            if (data.aliVideoFileInfo != null)
            {
                return data.aliVideoFileInfo.encodingType;
            }
            return data.encodingType;
        }
    }

    /// <summary>
    /// Gives the chosen entry's transcodingType, else data.transcodingType; needSwitchStream treats
    /// the values 4 and 5 as switchable.
    /// </summary>
    public int isParanoma  //投屏播放视频的是否全景类型
    {
        get
        {
            data.ChooseAliVideoFileInfoToPlay();
            if (data.aliVideoFileInfo != null)
            {
                return data.aliVideoFileInfo.transcodingType;
            }
            return data.transcodingType;
        }
    }

    public int playCount
    {
        get
        {
            // Type 11 also takes this branch through isMovieOrMovieLibrarySeries, while type 10
            // falls through to the last branch.
            if (isVideo || isMovieOrMovieLibrarySeries)
            {
                return data.playCount;
            }
            else if (isAlbum)
            {
                return data.playTotal;
            }
            else if (isSelfChannel)
            {
                return data.playedCount;
            }
            else if (isLive)
            {
                // Live items that are not in playback show the online count; playback shows the
                // replay count.
                if (liveStatus != LIVE_PLAYBACK)
                {
                    return data.onlineCount;
                }
                return data.replayCount;
            }
            else
            {
                // For other types, the first positive count among the three is used.
                if (data.playCount > 0)
                {
                    return data.playCount;
                }
                else if (data.playTotal > 0)
                {
                    return data.playTotal;
                }
                else if (data.playedCount > 0)
                {
                    return data.playedCount;
                }
                // Reached when all three counts are zero or negative, so playCount is returned as
                // it stands.
                return data.playCount;
            }
        }
    }


    public string videoID
    {
        get
        {
            return data.id;
        }
    }

    public string videoThumb
    {
        get
        {
            // Types 2 and 11 stop here, so the pics branch below is reached only by type 10.
            if (isMovieOrMovieLibrarySeries)
            {
                return data.bigPic;
            }
            else if (isLive && data.liveStatus == LIVE_PLAYING)
            {
                return data.verticalThumbnail;
            }
            else if (isMovieLibrarySeries && data.pics != null)
            {
                return data.pics.thumb_448_252;
            }
            else
            {
                // An empty middlePic gives bigPic, which may itself be null or empty.
                if (string.IsNullOrEmpty(data.middlePic))
                {
                    return data.bigPic;
                }
                return data.middlePic;
            }
        }
    }

    /// <summary>
    /// videoTitle and name both read data.name.
    /// </summary>
    public string videoTitle
    {
        get
        {
            return data.name;
        }
    }
    public string intro
    {
        get
        {
            return data.intro;
        }
    }

    public double duration
    {
        get { return data.duration; }
    }

    public int storeType
    {
        get { return data.storeType; }
    }

    public string icon
    {
        get
        {
            return data.icon;
        }
    }

    /// <summary>
    /// Builds a bare album entry holding only id and name, so CategoryId can later parse that id.
    /// </summary>
    public void InitCategoryWithIdName(string id, string name)
    {
        data = new ContentData();
        data.id = id;
        data.name = name;
        type = 4;
    }

    public int CategoryId
    {
        get
        {
            if (isAlbum
                || isSeries)
            {
                // Throws when data.id is not numeric; other types log an error and return 0.
                return int.Parse(data.id);
            }
            else
            {
                UnityEngine.Debug.LogError("=====not album but get categoryid");
                return 0;
            }
        }
    }
    public string name
    {
        get
        {
            return data.name;
        }
    }

    /// <summary>
    /// Reads data.liveStatus, the value playCount compares with LIVE_PLAYBACK.
    /// </summary>
    public int liveStatus
    {
        get
        {
            return data.liveStatus;
        }
    }

    public string beginTime
    {
        get
        {
            return data.beginTime;
        }
    }

    public int countDown
    {
        get
        {
            return data.countDown;
        }
    }

    /// <summary>
    /// threeD and dimensionType both read data.dimensionType.
    /// </summary>
    public int threeD
    {
        get
        {
            return data.dimensionType;
        }
    }
    /// <summary>
    /// The setter writes through to data.status, so the change is seen by every holder of the same
    /// data object.
    /// </summary>
    public int liveHouseStatus
    {
        get
        {
            return data.status;
        }
        set
        {
            data.status = value;
        }
    }
    //series
    public string subtitle
    {
        get { return data.subtitle; }
    }
    public string pic1
    {
        get { return data.pic1; }
    }
    public string pic2
    {
        get { return data.pic2; }
    }
    public string pic3
    {
        get { return data.pic3; }
    }
    public string verticalThumbnail { get { return data.verticalThumbnail; } }
    public string panoramaBackground
    {
        get
        {
            return data.panoramaBackground;
        }
    }
    public string bgm
    {
        get { return data.bgm; }
    }

    public string captions
    {
        get { return data.captions; }
    }

    public bool isRepeated
    {
        get { return data.isRepeated; }
    }

    public bool isPayable
    {
        get { return data.isPayable; }
    }

    public double price
    {
        get { return data.price; }
    }

    public int pastTime
    {
        get { return data.pastTime; }
    }

    /// <summary>
    /// An absent leftCamOffset gives 0 for both axes; otherwise x and y are cast to float.
    /// </summary>
    public float LeftCamOffset_x
    {
        get
        {
            if (data.leftCamOffset == null)
            {
                return 0f;
            }
            else
            {
                return (float)data.leftCamOffset.x;
            }
        }
    }

    public float LeftCamOffset_y
    {
        get
        {
            if (data.leftCamOffset == null)
            {
                return 0f;
            }
            else
            {
                return (float)data.leftCamOffset.y;
            }
        }
    }

    public int rotateType
    {
        get
        {
            return data.rotateType;
        }
    }
    public int dimensionType
    {
        get
        {
            return data.dimensionType;
        }
    }

    public List<LiveStream> streams
    {
        get
        {
            return data.streams;
        }
    }

    /// <summary>
    /// playCount is read up to three times and re-runs its branches each time. The thresholds are
    /// strict, so exactly 10000 shows "10000" while 10001 shows "1.0万".
    /// </summary>
    public string PlayCountWording()
    {
        // Starts as the plain number, such as "9999", and is replaced only above the thresholds.
        string wording = string.Format("{0}", playCount);
        // 200000000 shows "2.0亿"; 15000 shows "1.5万".
        if (playCount > 100000000)
        {
            // N1 formatting follows the current culture, so the group and decimal separators
            // depend on it.
            wording = string.Format("{0:N1}亿", playCount / 100000000d);
        }
        else if (playCount > 10000)
        {
            wording = string.Format("{0:N1}万", playCount / 10000d);
        }
        return wording;
    }

    /// <summary>
    /// Same scheme as PlayCountWording, but it reads data.replayCount directly whatever the type
    /// and adds the 人已看 suffix; 500 shows "500人已看".
    /// </summary>
    public string ReplayCountWording()
    {
        string wording = data.replayCount + "人已看";
        if (data.replayCount > 100000000)
        {
            wording = string.Format("{0:N1}亿人已看", data.replayCount / 100000000d);
        }
        else if (data.replayCount > 10000)
        {
            wording = string.Format("{0:N1}万人已看", data.replayCount / 10000d);
        }
        return wording;
    }

    /// <summary>
    /// Unlike the two methods above, the lower bounds are inclusive, so exactly 10000 shows
    /// "1.0万人在看"; F1 adds no group separators.
    /// </summary>
    public string OnlineCountWording()
    {
        long baseNumber = 10000;
        long baseNumber2 = 100000000;
        long currentOnlineNum = data.onlineCount;
        // The thresholds here are 10000 and 100000000; 25000 shows "2.5万人在看".
        if (currentOnlineNum < baseNumber)
        {
            return string.Format("{0:D}人在看", currentOnlineNum);
        }
        else if (currentOnlineNum >= baseNumber && currentOnlineNum < baseNumber2)
        {
            return string.Format("{0:F1}万人在看", currentOnlineNum / (double)baseNumber);
        }
        else
        {
            return string.Format("{0:F1}亿人在看", currentOnlineNum / (double)baseNumber2);
        }

    }

    public string CountDownWording()
    {
        // countDown is in seconds; 90061 is 1 day, 1 hour, 1 minute, 1 second and shows "1天后".
        long day = countDown / (60 * 60 * 24);
        long hour = (countDown - day * (60 * 60 * 24)) / (60 * 60);
        long minute = (countDown - day * (60 * 60 * 24) - hour * (60 * 60)) / 60;
        // countDown % 60 equals the remainder after whole minutes, because each day and hour is a
        // multiple of 60 seconds.
        long second = (countDown) % 60;
        // Days round down and the rest is dropped, so 172799 seconds still shows "1天后".
        if (day > 0)
        {
            return string.Format("{0:D}天后", day);
        }
        if (hour > 0)
        {
            // Leftover seconds round the minutes up, so 3601 shows "1小时1分钟后" and 59 shows "1分钟后".
            return string.Format("{0:D}小时{1:D}分钟后", hour, minute + ((second > 0) ? 1 : 0));
        }
        // Under an hour: 0 shows "0分钟后" and 60 shows "1分钟后".
        return string.Format("{0:D}分钟后", minute + ((second > 0) ? 1 : 0));
    }

    /// <summary>
    /// Rebuilds data from the native model, copying only the fields listed here, and marks it
    /// isFromNative.
    /// </summary>
    public void translateAndroidModel(NativeVideoModel videoModel)
    {
        data = new ContentData();
        data.duration = videoModel.duration;
        data.transcodingType = videoModel.transcodingType;
        // The same thumbnail goes into both bigPic and middlePic, so videoThumb returns it on the
        // movie branch and the fallback branch alike.
        data.bigPic = data.middlePic = videoModel.videoThumb;
        data.name = videoModel.videoTitle;
        data.id = videoModel.videoID;
        data.dimensionType = videoModel.dimensionType;
        data.seek = videoModel.seek;
        if (string.IsNullOrEmpty(videoModel.categoryId))
        {
            // -1 marks an absent category id, used when categoryId is null or empty.
            data.categoryIdFromNative = -1;
        }
        else
        {
            // Throws if categoryId is present but not an integer.
            data.categoryIdFromNative = int.Parse(videoModel.categoryId);
        }
        data.isFromNative = true;
        data.isLocal = videoModel.isLocal;
        if (!string.IsNullOrEmpty(videoModel.realUrl))
        {
            // Removes JSON-style escaped slashes.
            data.urlFromNative = videoModel.realUrl.Replace("\\/", "/");
        }
        // transcodingType 3 maps to type 2, the movie type; any other value is treated as a plain
        // video.
        if (data.transcodingType == 3)
        {
            type = 2;
        }
        else
        {
            type = 1;
        }
        data.storeType = videoModel.storeType;
        data.encodingType = videoModel.encodingType;
        data.rotateType = videoModel.rotateType;
        data.dimensionType = videoModel.dimensionType;
    }

    /// <summary>
    /// Values of data.liveStatus: videoThumb compares it with LIVE_PLAYING and playCount with
    /// LIVE_PLAYBACK.
    /// </summary>
    public static readonly int LIVE_PLAYING = 1;
    public static readonly int LIVE_FORMATING = 2;
    public static readonly int LIVE_PLAYBACK = 3;
}
