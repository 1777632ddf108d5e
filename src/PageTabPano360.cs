/*
 * Shows the 360 tab: category column, home card list, quick-flip, tab bar, profile and
 * local-and-history views. Init selects the 360 category and sends LOAD_CATEGORY_LIST once.
 * Refresh reselects the category and, when a category is active, sets its ClickItemNumber to 1 and
 * flags quick-flip to show the recorded page. Active redraws the card list from stored data only
 * before its first draw, and reloads categories when the proxy flags a broken load.
 */
using UnityEngine;
using UnityEngine.UI;
using PureMVC.Interfaces;
using WelriRex;

public class PageTabPano360 : WelriRexPage
{
    private TabListMediator tabListPanel;
    private CategoryListMediator categoryListPanel;
    private CardListMediator cardListPanel;
    private UserProfileMediator userProfileMediator;
    private LocalAndHistoryMediator localAndHistoryMediator;
    private QuickFlipMediator quickFlipMediator;

    public PageTabPano360() : base(UIType.Normal, UIMode.HideOther)
    {
    }

    public override void Init()
    {
        categoryListPanel = (CategoryListMediator)ApplicationFacade.Instance.RetrieveMediator("CategoryListMediator");
        cardListPanel = (CardListMediator)ApplicationFacade.Instance.RetrieveMediator("CardListMediator_HOME");
        tabListPanel = (TabListMediator)ApplicationFacade.Instance.RetrieveMediator("TabListMediator");
        quickFlipMediator = (QuickFlipMediator)ApplicationFacade.Instance.RetrieveMediator("QuickFlipMediator");
        GalnetixDataManager.SetUsePano360Category();
        ApplicationFacade.Instance.SendNotification("LOAD_CATEGORY_LIST");
        userProfileMediator = (UserProfileMediator)ApplicationFacade.Instance.RetrieveMediator("UserProfileMediator");
        localAndHistoryMediator = (LocalAndHistoryMediator)ApplicationFacade.Instance.RetrieveMediator("LocalAndHistoryMediator");
    }
    public override void Refresh()
    {
        GalnetixDataManager.SetUsePano360Category();

        // On a first entry with no active category, neither reset happens.
        if (GalnetixDataManager.currentActiveCategory != null)
        {
            GalnetixDataManager.currentActiveCategory.data.ClickItemNumber = 1;
            quickFlipMediator.isShowRecordedPageView = true;
        }
    }

    public override void Active()
    {
        GalnetixUtReportManager.OnPageDisAppear();
        GalnetixUtReportManager.OnPageAppearWithProperty("Page_360");

        userProfileMediator.ShowView();
        localAndHistoryMediator.ShowView();
        quickFlipMediator.ShowView();
        categoryListPanel.ShowCategoryPanel();
        // FirstUpdateComplete is false until CardListRefresh has drawn once. Passing false makes
        // ShowCardListPanel redraw from CardListProxy items before showing; after that, the panel
        // is just shown.
        cardListPanel.ShowCardListPanel(cardListPanel.FirstUpdateComplete);
        // The 360 tab is marked selected before the bar is shown, as the cinema tab does.
        tabListPanel.SetPano360Selected();
        tabListPanel.ShowView();

        var proxy = categoryListPanel.GetCategoryListProxy();
        // When the category proxy's LoadDataBreak flag is set, Active starts the category data
        // load again.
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
        quickFlipMediator.HideView();
        categoryListPanel.HideCategoryPanel();
        cardListPanel.HideCardListPanel();
        tabListPanel.HideView();

        base.Hide();
    }

    public override void OnInputBack()
    {
    }
}
