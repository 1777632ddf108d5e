/*
 * Shows the cinema tab. Init fetches six mediators by name: profile, local-and-history, tab bar,
 * giant screen, its category panel and quick-flip. Init also selects the cinema category and sends
 * LOAD_CATEGIANTSCREENCAT_LIST once; Refresh only reselects the category. Active reports the page
 * view, shows every view and retries the category load when needed. Hide hides the same six views.
 * Back input does nothing on this tab.
 */
using UnityEngine;
using UnityEngine.UI;
using PureMVC.Interfaces;
using WelriRex;

public class PageTabCinema : WelriRexPage
{
    private TabListMediator tabListPanel;
    private UserProfileMediator userProfileMediator;
    private LocalAndHistoryMediator localAndHistoryMediator;
    private GiantScreenCatMediator giantScreenCatPanel;
    private GiantScreenMediator giantScreenMediator;
    private QuickFlipMediator quickFlipMediator;

    public PageTabCinema() : base(UIType.Normal, UIMode.HideOther)
    {
    }

    public override void Init()
    {
        giantScreenCatPanel = (GiantScreenCatMediator)ApplicationFacade.Instance.RetrieveMediator("GiantScreenCatMediator");
        tabListPanel = (TabListMediator)ApplicationFacade.Instance.RetrieveMediator("TabListMediator");
        giantScreenMediator = (GiantScreenMediator)ApplicationFacade.Instance.RetrieveMediator("GiantScreenMediator_HOME");
        quickFlipMediator = (QuickFlipMediator)ApplicationFacade.Instance.RetrieveMediator("QuickFlipMediator_CINEMA");
        GalnetixDataManager.SetUseCinemaCategory();
        ApplicationFacade.Instance.SendNotification("LOAD_CATEGIANTSCREENCAT_LIST");
        userProfileMediator = (UserProfileMediator)ApplicationFacade.Instance.RetrieveMediator("UserProfileMediator");
        localAndHistoryMediator = (LocalAndHistoryMediator)ApplicationFacade.Instance.RetrieveMediator("LocalAndHistoryMediator");
    }
    public override void Refresh()
    {
        GalnetixDataManager.SetUseCinemaCategory();
    }

    public override void Active()
    {
        GalnetixUtReportManager.OnPageDisAppear();
        GalnetixUtReportManager.OnPageAppearWithProperty("Page_Cimema");

        userProfileMediator.ShowView();
        localAndHistoryMediator.ShowView();
        // The cinema tab is marked selected before the tab bar is shown.
        tabListPanel.SetCinemaSelected();
        tabListPanel.ShowView();
        giantScreenMediator.ShowView();
        giantScreenCatPanel.ShowCategoryPanel();
        quickFlipMediator.ShowView();
        var proxy = giantScreenCatPanel.GetGiantScreenCatProxyy();
        // When the giant screen category proxy's LoadDataBreak flag is set, each activation asks
        // it to load the category data again.
        if (proxy.LoadDataBreak)
        {
            proxy.LoadCategoryData();
        }

        base.Active();
    }

    public override void Hide()
    {
        userProfileMediator.HideView();
        localAndHistoryMediator.HideView();
        tabListPanel.HideView();
        giantScreenMediator.HideView();
        giantScreenCatPanel.HideCategoryPanel();
        quickFlipMediator.HideView();

        base.Hide();
    }

    public override void OnInputBack()
    {
    }
}
