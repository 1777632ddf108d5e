/*
 * Holds one content record in a single class whose fields cover videos, live items, channels,
 * categories, users, series and albums, plus small helper types for pictures, streams, camera
 * offset and video file info. The GetOrSet properties send trial data to a nested show record when
 * one is attached, and to this record's own fields otherwise. ChooseAliVideoFileInfoToPlay checks
 * the file list against a preference order and stores the first match as a VideoFileInfo, which
 * splits an underscore-separated string into three integers.
 */
using System.Collections.Generic;

public class ContentData
{
    //content from native uses this key to inform our environment
    public bool isFromNative;
    public string urlFromNative;
    public int seek;
    public int categoryIdFromNative;
    //from video list select in client
    public bool isLocal;
    /// <summary>
    /// TidbitsSelectionProxy sets this to true on every item it loads into the tidbits play list,
    /// including the entry video.
    /// </summary>
    public bool isTidbitsOfClient = false;

    //是否存在花絮
    public bool hasTidbitsOfClient = false;
    public bool isWonderfulClipsOfClient = false;
    public bool hasWonderfulClipsOfClient = false;

    //ali 接口的下级 video file
    public VideoFileInfo aliVideoFileInfo;
    public int indexInVideoListOfClient;
    public string id;
    public int liveStatus = -1;
    public string name;
    public string intro;
    public string smallPic;
    public string middlePic;
    public string bigPic;
    public string vPic;
    public string shareUrl;
    public string sharePic;
    public string episodeUpdated;
    public string stage;
    public string seq;
    public string trailerCode = string.Empty;
    public long trailerVid = -1;
    public int selectionType;
    public Pics pics;
    public int width;
    public int height;
    public string thumb;
    public int paid;
    public string tryType;
    public int trySeconds;
    public int tryEpisodes;
    public double duration;
    public string published;
    public long publishedTimestamp;
    public int storeType;
    public int encodingType;
    public int transcodingType;
    public int rotateType;
    public int dimensionType;
    public int playCount;
    public int favorCount;
    public bool isPanoramic;
    public bool isRecommended;
    public bool isFavorite;
    public bool isPlayed;
    public VideoFileObject file;
    public UserObject user;
    public string traceID;
    public double score;
    public List<string> genres;
    public List<string> directors;
    public List<string> performers;

    /// <summary>
    /// 获取 或者 设置 try信息
    /// </summary>
    public string GetOrSetTryType
    {
        // When show is attached, only its tryType is read: an empty value there yields null even
        // if this record's own tryType is set. Without show, an empty own value also yields null.
        get
        {
            if (this.show != null)
            {
                if (!string.IsNullOrEmpty(this.show.tryType))
                {
                    return this.show.tryType;
                }
            }
            else if (!string.IsNullOrEmpty(this.tryType))
            {
                return this.tryType;
            }
            return null;
        }
        // Writes go where reads come from, so a value set while show is attached lands on show and
        // is not visible through this record's tryType field.
        set
        {
            if (this.show != null)
            {
                this.show.tryType = value;
            }
            else
            {
                this.tryType = value;
            }
        }
    }

    /// <summary>
    /// 获取 或者 设置 try信息
    /// </summary>
    public int GetOrSetTrySeconds
    {
        // Unlike GetOrSetTryType, there is no emptiness check: with show attached, its trySeconds
        // is returned even when it is 0.
        get
        {
            if (this.show != null)
            {
                return this.show.trySeconds;
            }
            return this.trySeconds;
        }
        set
        {
            if (this.show != null)
            {
                this.show.trySeconds = value;
            }
            else
            {
                this.trySeconds = value;
            }
        }
    }
    /// <summary>
    /// 获取 或者 设置 try信息
    /// </summary>
    public int GetOrSetTryEpisodes
    {
        get
        {
            if (this.show != null)
            {
                return this.show.tryEpisodes;
            }
            return this.tryEpisodes;
        }
        // Mirrors the getter, so a value written while show is attached is stored only on show and
        // not in this record's tryEpisodes.
        set
        {
            if (this.show != null)
            {
                this.show.tryEpisodes = value;
            }
            else
            {
                this.tryEpisodes = value;
            }
        }
    }

    /// <summary>
    /// Picks a file from file.videoFile only when storeType is 1 and no aliVideoFileInfo has been
    /// chosen yet, so repeated calls keep the first choice. When nothing matches, the field stays
    /// null.
    /// </summary>
    public void ChooseAliVideoFileInfoToPlay()
    {
        string[] strlist;
        // The candidate prefix list comes from the first condition that holds, so transcodingType
        // 3 takes precedence over the switch-stream and H265 settings.
        if (this.transcodingType == 3)
        {
            strlist = new string[] { "1_3_2", "1_3_1" };
        }
        else if (GlobalConfig.UseSwitchStream)
        {
            strlist = new string[] { "2_4", "1_4", "2_2_2", "2_2_1", "1_2_2", "1_2_1", "1_1_2", "1_1_1" };
        }
        else if (PlatformManager.instance.Config().NeedFeatureVideoH265())
        {
            strlist = new string[] { "2_2_2", "2_2_1", "1_2_2", "1_2_1", "1_1_2", "1_1_1" };
        }
        else
        {
            strlist = new string[] { "1_2_2", "1_2_1", "1_1_2", "1_1_1" };
        }

        if (storeType == 1)
        {
            if (aliVideoFileInfo == null && file != null && file.videoFile != null)
            {
                // The outer loop walks preferences and the inner loop walks files, so preference
                // order beats file order. With files "1_1_1_a" and "1_2_2_b" and the last list,
                // 1_2_2 is tried first, and "1_2_2_b" wins although it comes second.
                for (int i = 0; i < strlist.Length; ++i)
                {
                    string chooseStr = strlist[i];
                    for (int j = 0; j < file.videoFile.Count; ++j)
                    {
                        string curStr = (string)file.videoFile[j];
                        // Matching is by prefix only, and the whole file string, not just the
                        // prefix, is handed to VideoFileInfo for parsing.
                        if (curStr.StartsWith(chooseStr))
                        {
                            aliVideoFileInfo = new VideoFileInfo(curStr);
                            // Returns at the first match, so later preferences and later files are
                            // never examined.
                            return;
                        }
                    }
                }
            }
        }
    }

    public int liveType;
    public string provider;
    public string providerPic;
    public string detailUrl;
    //playlist place : left bottom right
    public string place;
    public int position;
    public string beginTime;
    public int countDown;
    /// <summary>
    /// TidbitsSelectionProxy.PlayNextCard resets this to 0 on the card being left, before it sends
    /// any notification.
    /// </summary>
    public int pastTime;

    public List<LiveStream> streams;

    //bullet
    public int onlineCount;
    public int replayCount;
    //live house
    public string roomID;

    //是否含有花絮 0：没有花絮 大于0：有花絮
    public int tidbits;
    //推视频，倒数第二张卡片
    public int previewRecommend;
    //channel
    public string icon;
    //category
    public int redisId;
    public string tabColor;
    public int videoTotal;
    public int playTotal;
    public int contentTotal;
    public List<ContentItemVO> contents;
    public bool hasNew;
    //user
    public int ver;
    public string avatar;
    public string avatar_large;
    public int videoCount;
    public int focusedCount;
    public int playedCount;
    public int newCount;
    public bool isFocused;
    public int status;
    //series
    public string subtitle;
    public string pic1;
    public string pic2;
    public string pic3;
    public string verticalThumbnail;
    public string panoramaBackground;
    public string bgm;
    public string captions;
    public bool isRepeated;
    public bool isPayable;
    public double price;
    public bool isPaid;
    //album
    public string videoDepotId;
    public string videoDepotName;
    //manual sky
    public LeftCamOffset leftCamOffset;
    public LocalVideoInfo localVideoInfo;
    //movie library advice jump
    public ContentData show;
}

public class Pics
{
    public string poster_448_672;
    public string bullet_cover;
    public string thumb_448_252;

}

public class LiveStream
{
    public int quality;
    public string address;
}

public class LeftCamOffset
{
    public double x;
    public double y;
}
public class LocalVideoPlayParameter
{
    public int rotateType = 0;
    /// <summary>
    /// 立体视频格式 mono 1, stereoscopic left_right 3, stereoscopic top_bottom 5
    /// </summary>
    public int dimensionType = 1;
    /// <summary>
    /// None 0, Mobile 1, Adaptive 3
    /// </summary>
    public int transcodingType = 3;
}

public class VideoFileInfo
{
    public int encodingType = 0;
    public int transcodingType = 0;
    public int sharding = 0;

    /// <summary>
    /// Splits on '_' and parses the first three parts, in order, into encodingType, transcodingType
    /// and sharding. Any parts after the third are ignored.
    /// </summary>
    public VideoFileInfo(string data)
    {
        string[] strings = data.Split('_');
        // A parse or index failure is caught and logged, and fields parsed before it keep their
        // values. For example, "1_3" gives encodingType 1 and transcodingType 3, then strings[2]
        // is out of range, so sharding stays 0.
        try
        {
            encodingType = int.Parse(strings[0]);
            transcodingType = int.Parse(strings[1]);
            sharding = int.Parse(strings[2]);
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.LogError("===VideoFileInfo parse exception : " + e);
            return;
        }
    }

    public override string ToString()
    {
        // The third value is labelled partition in the text but holds sharding.
        return string.Format("encodingType{0}, transcodingType{1}, partition{2}", encodingType, transcodingType, sharding);
    }
}
public class ContentAudioObject
{
    public string channel;
}

public class VideoFileObject
{
    public List<string> videoFile;
    public ContentAudioObject audio;
}

public class RecommendItemVO
{
    public string sharePic;
    public string shareUrl;
    public string videoThumb;
    public string videoTitle;
}
