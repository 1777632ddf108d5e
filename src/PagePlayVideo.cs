/*
 * Video playback page. Refresh leaves theater mode, starts playback of the intent content, then
 * sets up the selection panel from whichever category source is active and loads the
 * recommendation list. It also sets up the live tidbits, live details and preview countdown from
 * the static entry and preview items. Active shows the video controls and hides the controller;
 * Hide hides every panel, stops networking, clears the playing flag and clears both static items.
 * Back first dismisses a visible try-see toast; otherwise it reports live playback, clears
 * entryVideoId and fades back home.
 */
using UnityEngine;
using LorsaNex;
using WelriRex;

public class PagePlayVideo : WelriRexPage
{
    VideoControlPanelMediator videoPlayPanel;
    PlayVideoMediator playVideoPanel;
    VideoSelectionMediator videoSelectionPanel;
    VideoRecommendMediator videoRecommendPanel;
    TrySeeMessToatMediator trySeeMessToatMediator;
    LiveDetailsMediator liveDetailsPanel;
    LiveTidbitsMediator liveTidbitsPanel;
    WonderfulClipsCountDownMediator countDownMediator;
    /// <summary>
    /// Read by the live tidbits and details steps in place of the intent data; cleared in Hide.
    /// </summary>
    public static ContentItemVO entryContentItemVO = null;
    /// <summary>
    /// Drives the countdown panel only while its live is not ready; cleared in Hide.
    /// </summary>
    public static ContentItemVO previewContentItemVO = null;
    public static bool isShowWonderfulClipsCountDown = false;
    public static string entryVideoId = string.Empty;   //设置一下首次进入的视频id，避免不对应

    public PagePlayVideo() : base(UIType.Normal, UIMode.HideOther)
    {

    }

    public override void Init()
    {
        // 注册当外部点击游戏物体时的回调，方便与播放器等交互
        playVideoPanel = (PlayVideoMediator)ApplicationFacade.Instance.RetrieveMediator("PlayVideoMediator");
        videoPlayPanel = (VideoControlPanelMediator)ApplicationFacade.Instance.RetrieveMediator("VideoControlPanelMediator");

        // Attached once in Init; Hide does not detach it.
        videoPlayPanel.OnBtnBack += delegate ()
        {
            OnInputBack();
        };
        trySeeMessToatMediator = (TrySeeMessToatMediator)ApplicationFacade.Instance.RetrieveMediator("TrySeeMessToatMediator");

        // 视频选集界面
        videoSelectionPanel = (VideoSelectionMediator)ApplicationFacade.Instance.RetrieveMediator("VideoSelectionMediator");
        videoRecommendPanel = (VideoRecommendMediator)ApplicationFacade.Instance.RetrieveMediator("VideoRecommendMediator");
        liveDetailsPanel = (LiveDetailsMediator)ApplicationFacade.Instance.RetrieveMediator("LiveDetailsMediator");

        liveTidbitsPanel = (LiveTidbitsMediator)ApplicationFacade.Instance.RetrieveMediator("LiveTidbitsMediator");

        countDownMediator = (WonderfulClipsCountDownMediator)ApplicationFacade.Instance.RetrieveMediator("WonderfulClipsCountDownMediator");
    }

    private void CheckShowVideoSelection(ContentItemVO album)
    {
        // needVideoSelection and needVideoPlayList take the same path. In all three cases the
        // panel ends hidden, with album data loaded only in the first two.
        if (album.needVideoSelection)
        {
            videoSelectionPanel.UpdateAlbumData(album);
            videoSelectionPanel.HideView();
        }
        else if (album.needVideoPlayList)
        {
            videoSelectionPanel.UpdateAlbumData(album);
            videoSelectionPanel.HideView();
        }
        else
        {
            videoSelectionPanel.HideView();
        }
    }

    private void CheckShowTidbitsSelection(ContentItemVO tidbits)
    {
        if (tidbits.isLive)
        {
            // 针对直播小片 暂时去除选集
        }
    }

    private void PullRecommendVideoData()
    {
        // With useTabeLive set, the recommendations are just hidden; otherwise the first matching
        // category flag picks the loader.
        if (!GalnetixDataManager.useTabeLive)
        {
            // Album path: series categories load series data and others load common data; both
            // hide the panel afterwards.
            if (GalnetixDataManager.useAlbumCategory & null != GalnetixDataManager.currentAlbum)
            {
                if (GalnetixDataManager.currentAlbum.categoryInfo.isSeries)
                {
                    videoRecommendPanel.UpdateSeriesData();
                    videoRecommendPanel.HideView();
                }
                else
                {
                    videoRecommendPanel.UpdateCommonVideoData();
                    videoRecommendPanel.HideView();
                }
            }
            else if (GalnetixDataManager.useHistoryCategory)
            {
                // The history path loads common recommendations only when the intent content is a
                // video.
                var contentData = Intent.GetData("data") as ContentItemVO;
                if (contentData.isVideo)
                {
                    videoRecommendPanel.UpdateCommonVideoData();
                }
            }
            else if (GalnetixDataManager.useMovieLibraryCategory)
            {
                videoRecommendPanel.UpdateMovieLibraryVideoData();
            }
            else if (!GalnetixDataManager.useLocalCategory)
            {
                videoRecommendPanel.UpdateCommonVideoData();
            }
        }
        else
        {
            videoRecommendPanel.HideView();
        }
    }

    public override void Refresh()
    {
        if (Intent != null)
        {
            //  来着边看边刷
            TheaterStateCtrlManager.QuitTheater();
            var data = (ContentItemVO)Intent.GetData("data");
            if (data != null)
            {
                // Playback starts before any of the panel setup below.
                ApplicationFacade.Instance.SendNotification("START_PLAY_VIDEO", data);
                // Selection source order is album, then movie library, then history, each needing
                // its object to be non-null; otherwise the panel is simply hidden.
                if (GalnetixDataManager.useAlbumCategory && null != GalnetixDataManager.currentAlbum)
                {
                    CheckShowVideoSelection(GalnetixDataManager.currentAlbum.categoryInfo);
                }
                else if (GalnetixDataManager.useMovieLibraryCategory && null != GalnetixDataManager.currentMovieLibraryCategory)
                {
                    CheckShowVideoSelection(GalnetixDataManager.currentMovieLibraryCategory.categoryInfo);
                }
                else if (GalnetixDataManager.useHistoryCategory && null != GalnetixDataManager.currentHistoryContentVO)
                {
                    CheckShowVideoSelection(GalnetixDataManager.currentHistoryContentVO);
                }
                else
                {
                    videoSelectionPanel.HideView();
                }

                // These four steps run only when the intent carries data.
                PullRecommendVideoData();
                PullLiveTidbitsData();
                PullliveDetailsData();
                PullLivePreviewCountDown();
            }
            else
            {
                UnityEngine.Debug.LogError("=====PagePlayVideo refresh intent data is null");
            }
        }
    }
        //如果是直播的数据
    private void PullLiveTidbitsData()
    {
        // Uses the static entry item, not the intent data, to decide whether the content is live.
        ContentItemVO contentItemVO = entryContentItemVO;
        LiveTidbitsMediator liveTidbitsMediator = (LiveTidbitsMediator)ApplicationFacade.Instance.RetrieveMediator("LiveTidbitsMediator");

        if (contentItemVO != null && contentItemVO.isLive)
        {
            liveTidbitsMediator.UpdateTidbitsData(contentItemVO);
        }
        else
        {
            liveTidbitsMediator.HideView();
        }
    }

    private void PullliveDetailsData()
    {
        ContentItemVO contentItemVO = entryContentItemVO;
        LiveDetailsMediator liveDetailsMediator = (LiveDetailsMediator)ApplicationFacade.Instance.RetrieveMediator("LiveDetailsMediator");

        // Both branches send HIDE_CONTROL_PLAY. Live content also gets its details panel updated;
        // other content marks the details panel as not showable.
        if (contentItemVO != null && contentItemVO.isLive)
        {
            
            ApplicationFacade.Instance.SendNotification("UPDATE_PANEL_LIVE_DETAILS", contentItemVO);
            ApplicationFacade.Instance.SendNotification("HIDE_CONTROL_PLAY");
           
        }
        else
        {
			//来着边看边刷的修改
            ApplicationFacade.Instance.SendNotification("HIDE_CONTROL_PLAY");
            liveDetailsMediator.SetCanNotShow();
        
        }

    }

    private void PullLivePreviewCountDown()
    {
        // Checks the liveStatus of the preview item's nested data; with no preview item, nothing
        // is refreshed.
        if (null != previewContentItemVO && previewContentItemVO.data.liveStatus == ContentItemVO.LIVE_NOT_READY)
        {
            countDownMediator.refreshPanel(previewContentItemVO);
        }
    }

    public override void Active()
    {
        GalnetixUtReportManager.OnPageDisAppear();
        GalnetixUtReportManager.onPlayPageAppear();
        videoPlayPanel.ShowVideoPlay();
        trySeeMessToatMediator.HideView();
        base.Active();
        PlatformManager.instance.HideController();
    }

    public override void Hide()
    {
        // Page-disappear tracking is sent first, before any panel is hidden.
        GalnetixUtReportManager.onPlayPageDisAppear();
        videoPlayPanel.HideVideoPlay();
        playVideoPanel.HideView();
        videoSelectionPanel.HideView();
        videoRecommendPanel.HideView();
        trySeeMessToatMediator.HideView();
        countDownMediator.HideView();
        liveTidbitsPanel.ClearData();

        SingletonMono<LorsaNexNetworkManager>.Instance.Deactivate();
        LorsaNexManager.PLAYING = false;
        // Because both static items are cleared here, the next entry must set them again before
        // Refresh reads them.
        entryContentItemVO = null;
        previewContentItemVO = null;
        base.Hide();
    }

    public override void OnInputBack()
    {
        TrySeeMessToatMediator trySeeMessToatMediator = (TrySeeMessToatMediator)ApplicationFacade.Instance.RetrieveMediator("TrySeeMessToatMediator");
        // A visible try-see toast consumes the back press: the toast is hidden and the page stays
        // open.
        if (trySeeMessToatMediator.isShown)
        {
            ApplicationFacade.Instance.SendNotification("HIDE_TRYSEE_MESS");
            return;
        }
        //预告和直播页面关闭时先上报直播
        ContentItemVO contentItemVO = LorsaNexManager.CurrentPlayVideo;
        // Live content reports its play log before the page leaves.
        if (null != contentItemVO && contentItemVO.isLive)
        {
            GalnetixReportManager.ReportProPlayLog(null, null);
        }
        //clear entryvideoid
        entryVideoId = string.Empty;

        // Close, home scene and recenter run in the fade callback.
        GalnetixScreenFadeOut.FadeBlack2Black(() =>
        {
            ClosePage();
            SingletonMono<GalnetixSceneManager>.Instance.ShowHomeScene();
            PlatformManager.instance.Recenter();
        });
    }
}
