/*
 * Connects gaze buttons for history, local videos and search to public Action callbacks, and sends
 * report events after a callback runs. Start picks one of two layouts from the platform config's
 * local-video feature flag: either paired history and local buttons with their labels, or a single
 * standalone history button. Show and Hide switch the whole panel's GameObject on and off.
 */
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;

public class LocalAndHistoryPanel : MonoBehaviour
{
    public VRInteractiveItem BtnHistory;
    public VRInteractiveItem BtnLocalVideos;
    public VRInteractiveItem BtnHistoryAlone;
    public VRInteractiveItem BtnSearch;
    public Text BtnHistoryText, BtnLocalVideosText;

    public System.Action OnHistoryClick;
    public System.Action OnLocalVideosClick;
    public System.Action OnSearchClick;
    enum Item
    {
        None,
        History,
        Local
    }
    Item currentItem;

    string HistoryChannelName = "历史记录";
    string LocalVideoChannelName = "本地视频";

    void Start()
    {
        // Both history buttons go through ClickHistory, so the same callback and reports fire
        // whichever layout is showing.
        BtnHistory.OnClick += () =>
        {
            ClickHistory();
        };

        BtnHistoryAlone.OnClick += () =>
        {
            ClickHistory();
        };

        // Only the search button is null-checked; the other buttons and texts are dereferenced
        // directly, so a missing reference throws here.
        if (BtnSearch != null)
        {
            BtnSearch.OnClick += () =>
            {
                // The search report is sent only when a listener is attached, as in ClickHistory.
                if (OnSearchClick != null)
                {
                    OnSearchClick();
                    GalnetixReportManager.ReportBeltetecGazeHome("Click_searchPanel");
                }
            };
        }

        // The local-video click handler is subscribed only in this branch, so in the standalone
        // layout that button is hidden and has no handler.
        if (PlatformManager.instance.Config().NeedFeatureLocalVideo())
        {
            BtnLocalVideos.OnClick += () =>
            {
                ClickLocalVideos();
                //ut埋点
                GalnetixReportManager.ReportBeltetecGazeHome("local");
                GalnetixUtReportManager.OnNavigationButtonClick("Page_Navigation", "Click_tab_local");
            };
            BtnHistory.gameObject.SetActive(true);
            BtnLocalVideos.gameObject.SetActive(true);
            BtnHistoryText.gameObject.SetActive(true);
            BtnLocalVideosText.gameObject.SetActive(true);
            BtnHistoryAlone.gameObject.SetActive(false);
        }
        else
        {
            BtnHistory.gameObject.SetActive(false);
            BtnLocalVideos.gameObject.SetActive(false);
            BtnHistoryText.gameObject.SetActive(false);
            BtnLocalVideosText.gameObject.SetActive(false);
            BtnHistoryAlone.gameObject.SetActive(true);
        }
    }
    private void ClickHistory()
    {
        // With no OnHistoryClick listener the click does nothing at all, including no reports.
        if (OnHistoryClick != null)
        {
            OnHistoryClick();
            //TT埋点
            GalnetixReportManager.ReportkoovrChannelClick(HistoryChannelName);
            //ut埋点
            GalnetixReportManager.ReportBeltetecGazeHome("history");
            GalnetixUtReportManager.OnNavigationButtonClick("Page_Navigation", "Click_tab_history");
        }
    }
    private void ClickLocalVideos()
    {
        if (OnLocalVideosClick != null)
        {
            OnLocalVideosClick();
            //TT埋点
            GalnetixReportManager.ReportkoovrChannelClick(LocalVideoChannelName);
        }
    }
    public void Show()
    {
        this.gameObject.SetActive(true);
    }
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
