/*
 * Shows the live tab: the profile, local-and-history, tab bar and live views. The live category is
 * selected in Init and again on every Refresh. Active reloads the live card data when needed and
 * then calls OfferLiveHouse. Hide also hides the live card list panel. Back input does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using PureMVC.Interfaces;
using WelriRex;

public class PageTabLive : WelriRexPage
{
    private TabListMediator tabListPanel;
    private CardListMediator cardListPanel;
    private UserProfileMediator userProfileMediator;
    private LocalAndHistoryMediator localAndHistoryMediator;
    private LiveMediator liveMediator;

    public PageTabLive() : base(UIType.Normal, UIMode.HideOther)
    {
    }

    public override void Init()
    {
        // cardListPanel holds the live house that liveMediator offers beside the live view.
        cardListPanel = (CardListMediator)ApplicationFacade.Instance.RetrieveMediator("CardListMediator_LIVE");
        tabListPanel = (TabListMediator)ApplicationFacade.Instance.RetrieveMediator("TabListMediator");
        userProfileMediator = (UserProfileMediator)ApplicationFacade.Instance.RetrieveMediator("UserProfileMediator");
        localAndHistoryMediator = (LocalAndHistoryMediator)ApplicationFacade.Instance.RetrieveMediator("LocalAndHistoryMediator");
        liveMediator = (LiveMediator)ApplicationFacade.Instance.RetrieveMediator("LiveMediator_HOME");
        // Selecting the live category here and in Refresh keeps the shared data manager set to
        // live content whenever this tab is used.
        GalnetixDataManager.SetUseLiveCategory();
    }
    public override void Refresh()
    {
        GalnetixDataManager.SetUseLiveCategory();
    }

    public override void Active()
    {
        GalnetixUtReportManager.OnPageDisAppear();
        GalnetixUtReportManager.OnPageAppearWithProperty("Page_Live");

        userProfileMediator.ShowView();
        localAndHistoryMediator.ShowView();
        tabListPanel.ShowView();
        liveMediator.ShowView();
        var proxy = liveMediator.GetLiveProxyy();
        // When the live proxy's LoadDataBreak flag is set, its card data is loaded again before
        // OfferLiveHouse runs.
        if (proxy.LoadDataBreak)
        {
            proxy.LoadCardData();
        }
        liveMediator.OfferLiveHouse();
        
        base.Active();
    }

    public override void Hide()
    {
        userProfileMediator.HideView();
        localAndHistoryMediator.HideView();
        tabListPanel.HideView();
        liveMediator.HideView();
        cardListPanel.HideCardListPanel();

        base.Hide();
    }

    public override void OnInputBack()
    {
    }
}
