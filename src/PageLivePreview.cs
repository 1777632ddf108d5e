/*
 * Pre-live page for content whose live has not started. Active picks the trailer panel when the
 * content has a trailer and the poster panel otherwise, and records the choice in
 * _currentShowType. Refresh sends the intent's content to whichever panel that field names, and
 * also to the wonderful clips panel when the content has clips. Hide tears down all panels, then
 * either stops video or reports play history depending on the recorded type, and resets it to
 * none. Back reports trailer playback, fades to black, closes and returns to the home scene.
 */
using UnityEngine;
using LorsaNex;
using WelriRex;

public class PageLivePreview : WelriRexPage
{
    /// <summary>
    /// Which preview panel is on screen; NONE (0) is the field default before the first Active and
    /// after each Hide.
    /// </summary>
    private enum PreviewType
    {
        PREVIEW_TYPE_NONE = 0,
        PREVIEW_TYPE_POSTER = 1,
        PREVIEW_TYPE_TRAILER = 2,
    }

    private LivePreviewPosterMediator posterMediator;
    private LivePreviewTrailerMediator trailerMediator;
    private VideoControlPanelMediator videoPlayPanel;
    private LivePreviewWonderfulClipsMediator wonderfulClipsMediator;

    private PreviewType _currentShowType;

    public PageLivePreview() : base(UIType.Normal, UIMode.HideOther)
    {
    }

    public override void Init()
    {
        posterMediator = ApplicationFacade.Instance.RetrieveMediator("LivePreviewPosterMediator") as LivePreviewPosterMediator;
        // Wired once at Init, so these stay attached across every activation.
        posterMediator.OnPanelExit += OnInputBack;

        trailerMediator = ApplicationFacade.Instance.RetrieveMediator("LivePreviewTrailerMediator") as LivePreviewTrailerMediator;
        trailerMediator.OnPanelExit += OnInputBack;
        // The ray leaving either the trailer info panel or the clips panel hides the reticle on
        // the video control panel.
        trailerMediator.OnRayLeaveInfoPanel += HideReticle;

        wonderfulClipsMediator = ApplicationFacade.Instance.RetrieveMediator("LivePreviewWonderfulClipsMediator") as LivePreviewWonderfulClipsMediator;
        wonderfulClipsMediator.OnRayLeavePanel += HideReticle;

        videoPlayPanel = (VideoControlPanelMediator)ApplicationFacade.Instance.RetrieveMediator("VideoControlPanelMediator");
    }

    public override void Refresh()
    {
        if (Intent != null)
        {
            ContentItemVO data = (ContentItemVO)Intent.GetData("data");
            if (data != null)
            {
                if (data.liveStatus == ContentItemVO.LIVE_NOT_READY)
                {
                    // With NONE (no Active yet) the poster panel receives the data, since only
                    // TRAILER is checked.
                    if (_currentShowType == PreviewType.PREVIEW_TYPE_TRAILER)
                    {
                        trailerMediator.refreshPanel(data);
                    }
                    else
                    {
                        posterMediator.refreshPanel(data);
                    }

                    if (data.hasLiveWonderfulClips)
                    {
                        wonderfulClipsMediator.UpdateLivePreviewWonderfulClipsData(data);
                    }
                }
                else
                {
                    UnityEngine.Debug.LogError("PageLivePreview shouldn't show here, because the live is started");
                }
            }
            else
            {
                Debug.LogError("=====PageLivePreview refresh intent data is null");
            }
        }
    }

    public override void Active()
    {
        GalnetixUtReportManager.OnPageDisAppear();
        GalnetixUtReportManager.OnPageAppearWithProperty("Page_Live_Preview");
        // Stays true for the trailer and for content that is missing or already live; only the
        // poster path clears it, so only then is the controller left visible.
        bool isFirstShowView = true;
        var videoData = (ContentItemVO)Intent.GetData("data");
        if (videoData != null)
        {
            if (videoData.liveStatus == ContentItemVO.LIVE_NOT_READY) // 待直播
            {
                if (videoData.hasLiveTrailer) // 直播预告
                {
                    posterMediator.HideView();
                    trailerMediator.ShowView();
                    GalnetixReportManager.ReportLiveTrailerVodVV("playscene");
                    _currentShowType = PreviewType.PREVIEW_TYPE_TRAILER;
                }
                else // 直播海报
                {
                    trailerMediator.HideView();
                    posterMediator.ShowView();
                    _currentShowType = PreviewType.PREVIEW_TYPE_POSTER;
                    isFirstShowView = false;
                }
            }
            else
            {
                UnityEngine.Debug.LogError("PageLivePreview shouldn't show here, because the live is started");
            }
        }
        // Added on every Active and removed in Hide, so the video panel's back button reaches this
        // page only while it is shown.
        videoPlayPanel.OnBtnBack += OnInputBack;
        base.Active();
        if (isFirstShowView)
        {
            PlatformManager.instance.HideController();
        }
    }

    public override void Hide()
    {
        trailerMediator.HideView();
        posterMediator.HideView();
        wonderfulClipsMediator.HideView();
        videoPlayPanel.OnBtnBack -= OnInputBack;
        // Trailer mode stops video playback; poster mode instead reports the intent content to
        // play history.
        if (_currentShowType == PreviewType.PREVIEW_TYPE_TRAILER)
        {
            videoPlayPanel.HideVideoPlay();
        }
        else if (_currentShowType == PreviewType.PREVIEW_TYPE_POSTER)
        {
            ContentItemVO data = Intent.GetData("data") as ContentItemVO;
            GalnetixReportManager.ReportPlayHistory(data);
        }
        // Reset so that a Refresh before the next Active routes to the poster panel.
        _currentShowType = PreviewType.PREVIEW_TYPE_NONE;
        SingletonMono<LorsaNexNetworkManager>.Instance.Deactivate();
        base.Hide();
    }

    public override void OnInputBack()
    {
        ContentItemVO data = (ContentItemVO)Intent.GetData("data");  //  这里存在两种启动模式，一种是在预告片播放时关视频,另一种是预告未开始,关视频
        // The playback log is reported only for content with a trailer, the case where a trailer
        // may have been playing.
        if (data != null && data.hasLiveTrailer)
        {
            GalnetixReportManager.ReportProPlayLog(null, null);
        }
        // The page close and home scene switch run in the fade callback, not immediately.
        GalnetixScreenFadeOut.FadeBlack2Black(() =>
        {
            ClosePage();
            SingletonMono<GalnetixSceneManager>.Instance.ShowHomeScene();
        });
    }

    private void HideReticle()
    {
        videoPlayPanel.HideReticle();
    }
}
