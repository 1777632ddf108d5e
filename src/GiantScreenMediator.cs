/*
 * Drives the giant-screen card panel as a PureMVC mediator. The panel's card, previous, next and
 * all-movie events become page switches, reports and page-load notifications.
 * REFRESH_GIANTCARD_LIST notes redraw the list from GiantScreenProxy, and slide input pages
 * through it. Each paging request carries a fresh id from LockManager, and a refresh whose int
 * body LockManager rejects is dropped. All notes are acted on only while the panel's game object
 * is active in the hierarchy. A card click either plays a series' first episode, opens an album
 * list or plays a single video.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using WelriRex;
using GalnetixNotes = GalnetixNote;
using TencentDataNotes = GalnetixNote;

public class GiantScreenMediator : Mediator
{
    /// <summary>
    /// The constructor takes the name to register under, so this constant and NAME_SUBLIST are the
    /// two names an instance can be registered with.
    /// </summary>
    public const string NAME_HOME = "GiantScreenMediator_HOME";

    public const string NAME_SUBLIST = "GiantScreenMediator_SUBLIST";

    private GiantScreenPanel _GiantScreenPanel;

    /// <summary>
    /// CardListRefresh sets this to true after its first load, and nothing in this class sets it
    /// back to false.
    /// </summary>
    public bool FirstUpdateComplete = false;

    /// <summary>
    /// The panel is hidden before its events are subscribed, and the handlers are never removed
    /// here.
    /// </summary>
    public GiantScreenMediator(GiantScreenPanel ViewComponent, string name) : base(name, ViewComponent)
    {
        _GiantScreenPanel = ViewComponent;
        View.Hide();
        View.OnCardClick += CardItem_OnClick;
        View.OnPrevious += CardPanel_OnPrevious;
        View.OnNext += CardPanel_OnNext;
        View.OnAllMovie += CardPanel_OnAllMovie;
    }


    private GiantScreenPanel View
    {
        get { return _GiantScreenPanel; }
    }

    private void CardPanel_OnAllMovie(ContentItemVO vo)
    {
        // The library page is shown before GET_MOVIELIBRARY_INFO goes out with the clicked item as
        // its body, and the item's videoDepotName is reported last.
        WelriRexPage.ShowPage<PageMovieLibrary>();

        this.SendNotification(TencentDataNotes.GET_MOVIELIBRARY_INFO, vo);

        GalnetixReportManager.ReportBeltetecGazeHome(vo.data.videoDepotName);
    }

    private void CardPanel_OnPrevious()
    {
        GalnetixUtReportManager.OnPageSwitchButtonClick("Page_Cimema", "Click_tab", "Click_local_previous");
        // Every page request takes a new lock id from LockManager, and HandleNotification later
        // checks a refresh's id with the same manager before redrawing.
        SendNotification(TencentDataNotes.LOAD_CARDCATEGIANT_PREVIOUS_PAGE, LockManager.Instance.GenNextLoadCardListLockId());
    }
    private void CardPanel_OnNext()
    {
        GalnetixUtReportManager.OnPageSwitchButtonClick("Page_Cimema", "Click_tab", "Click_live_next");
        SendNotification(TencentDataNotes.LOAD_CARDCATEGIANT_NEXT_PAGE, LockManager.Instance.GenNextLoadCardListLockId());
    }

    /// <summary>
    /// This only acts when called with false. It then redraws from GiantScreenProxy.Items if that
    /// list is non-null and holds at least one item. With the default true it does nothing.
    /// </summary>
    public void ShowCardListPanel(bool firstUpdateComplete = true)
    {
        if (!firstUpdateComplete)
        {
            GiantScreenProxy retrievedProxy = (GiantScreenProxy) Facade.RetrieveProxy(GiantScreenProxy.NAME);
            if ((retrievedProxy.Items != null) && (retrievedProxy.Items.Count > 0))
            {
                CardListRefresh(retrievedProxy.Items);
            }
        }
    }

    /// <summary>
    /// Loads the items into the panel and shows the page number and total from
    /// currentActiveCategory. It then picks the empty state. A non-empty list hides EmpityPanel. An
    /// empty list shows the HISTORY state if PageHistoryVideo is the top page, or LOCAL if
    /// PageLocalVideo is. On any other page the EmpityPanel is left as it was. For example, zero
    /// items with PageLocalVideo on top gives the LOCAL empty state.
    /// </summary>
    public void CardListRefresh(IList<ContentItemVO> items)
    {
        View.LoadCardList(items);

        View.ShowPageCount(GalnetixDataManager.currentActiveCategory.CurrentPageNum,
            GalnetixDataManager.currentActiveCategory.TotalGiantPageCount);

        this.FirstUpdateComplete = true;

        if (items.Count > 0)
        {
            EmpityPanel.Instance.Hide();
        }
        else if (WelriRexPage.IsTopPage<PageHistoryVideo>())
        {
            EmpityPanel.Instance.SwitchHistoryLocalEmpity(GalnetixEmpityType.HISTORY);
        }
        else if (WelriRexPage.IsTopPage<PageLocalVideo>())
        {
            EmpityPanel.Instance.SwitchHistoryLocalEmpity(GalnetixEmpityType.LOCAL);
        }
        
    }
    /// <summary>
    /// Only these four notes reach HandleNotification, and its default branch logs an error for any
    /// other name.
    /// </summary>
    public override IEnumerable<string> ListNotificationInterests
    {
        get
        {
            return new List<string>
            {
                TencentDataNotes.REFRESH_GIANTCARD_LIST,
                GalnetixNotes.INPUT_SLIDE_LEFT,
                GalnetixNotes.INPUT_SLIDE_RIGHT,
                TencentDataNotes.REFRESH_MOVIELIBRARY_ENTRANCE
            };
        }
    }

    public override void HandleNotification(INotification note)
    {
        switch (note.Name)
        {
            case TencentDataNotes.REFRESH_GIANTCARD_LIST:
                if (View.gameObject.activeInHierarchy)
                {
                    // The body is cast straight to int, so the sender of REFRESH_GIANTCARD_LIST
                    // must put the lock id there.
                    var requestId = (int) note.Body;
                    if (!LockManager.Instance.CheckNextLoadCardListValid(requestId))
                    {
                        Debug.Log("=====LockManager.Instance.CheckNextLoadCardListValid not valid");
                        return;
                    }

                    GiantScreenProxy retrievedProxy =
                            (GiantScreenProxy) Facade.RetrieveProxy(GiantScreenProxy.NAME);
                    CardListRefresh(retrievedProxy.Items);
                }

                break;
            // Slide left asks for the next page and slide right for the previous one, each with a
            // fresh lock id, just as the panel's next and previous buttons do.
            case GalnetixNotes.INPUT_SLIDE_LEFT:
                if (View.gameObject.activeInHierarchy)
                {
                    SendNotification(TencentDataNotes.LOAD_CARDCATEGIANT_NEXT_PAGE,
                        LockManager.Instance.GenNextLoadCardListLockId());
                    GalnetixReportManager.ReportBeltetecGazeHome("slideleft");
                }

                break;
            case GalnetixNotes.INPUT_SLIDE_RIGHT:
                if (View.gameObject.activeInHierarchy)
                {
                    SendNotification(TencentDataNotes.LOAD_CARDCATEGIANT_PREVIOUS_PAGE,
                        LockManager.Instance.GenNextLoadCardListLockId());
                    GalnetixReportManager.ReportBeltetecGazeHome("slideright");
                }

                break;
            case TencentDataNotes.REFRESH_MOVIELIBRARY_ENTRANCE:
                if (View.gameObject.activeInHierarchy)
                {//刷新电影库入口按钮
                    // The body is cast with as, so a body that is not a ContentItemVO reaches
                    // SetMovieLibraryID as null.
                    View.SetMovieLibraryID(note.Body as ContentItemVO);
                }
                break;
            default:
                Debug.LogError("CardListMediator.HandleNotification no case " + note.Name);
                break;
        }
    }

    private void CardItem_OnClick(ContentItemVO cardItem)
    {
        // Input is blocked with blockInput(3f) before any branch runs, including the series
        // branch, whose CMS load finishes later in a callback.
        SingletonMono<VRBlock>.Instance.blockInput(3f);

        WelriRexIntent intent = new WelriRexIntent();
        // For a series, the card becomes the current album category, and its category id is sent
        // to LoadVideoDataByCMS with arguments 1 and 1. The first returned item plays inside a
        // black fade. An empty result or a load error shows the data-fail toast instead.
        if (cardItem.isSeries) //剧集
        {
            GalnetixDataManager.currentAlbum = new CurrentCategoryInfo(cardItem);
            GalnetixDataManager.SetUseAlbumCategory();
            SingletonMono<CgiManager>.Instance.LoadVideoDataByCMS(GalnetixDataManager.currentActiveCategory.data.CategoryId,
                delegate(ResultContents result)
                {
                    if (result.contents != null && result.contents.Count > 0)
                    {
                        GalnetixScreenFadeOut.FadeBlack2Black(delegate
                        {
                            intent.PutData("data", result.contents[0]);
                            PagePlayVideo.entryVideoId = result.contents[0].videoID;
                            WelriRexPage.ShowPage<PagePlayVideo>(intent);
                            SendNotification(TencentDataNotes.REPORT_VODVV);
                        });
                    }
                    else
                    {
                        GalnetixToast.ShowDataFail();
                    }
                }, delegate(string errorMsg) { GalnetixToast.ShowDataFail(); }, 1, 1);
        }
        else if (cardItem.isAlbum) //专辑
        {
            // For an album, the card is handed to PageSubCardList and the click is reported with
            // the current cinema category's name and "videocollection".
            intent.PutData("data", cardItem);
            GalnetixDataManager.currentAlbum = new CurrentCategoryInfo(cardItem);
            GalnetixDataManager.SetUseAlbumCategory();
            GalnetixReportManager.ReportkoovrAlbumClick(GalnetixDataManager.currentCinemaCategory.data.name);
            GalnetixReportManager.ReportBeltetecGazeHome("videocollection");
            WelriRexPage.ShowPage<PageSubCardList>(intent);
        }
        else //单视频
        {
            // For a single video, entryVideoId is set after ShowPage inside the fade, whereas the
            // series branch sets it before ShowPage.
            intent.PutData("data", cardItem);
            GalnetixScreenFadeOut.FadeBlack2Black(delegate
            {
                WelriRexPage.ShowPage<PagePlayVideo>(intent);
                PagePlayVideo.entryVideoId = cardItem.videoID;
                SendNotification(TencentDataNotes.REPORT_VODVV);
            });
        }
    }

    public void ShowView()
    {
        View.Show();
    }

    public void HideView()
    {
        View.Hide();
    }
}
