/*
 * Shows locally stored videos through the same list mediator and card panel as the history page,
 * loading local videos and selecting mode 2 on Refresh. Active subscribes only the back event,
 * which Hide removes again. Back also records an analytics click and sets the next page's tracking
 * properties before closing.
 */
using UnityEngine;
using WelriRex;

public class PageLocalVideo : WelriRexPage
{
    private LocalHistoryListMediator localHistoryPanel;
    private SubHistoryListMediator cardListPanel;

    public PageLocalVideo() : base(UIType.Normal, UIMode.HideOther)
    {

    }

    public override void Init()
    {
        localHistoryPanel = (LocalHistoryListMediator)ApplicationFacade.Instance.RetrieveMediator("LocalHistoryListMediator");
        cardListPanel = (SubHistoryListMediator)ApplicationFacade.Instance.RetrieveMediator("SubHistoryListMediator");

    }

    public override void Refresh()
    {
        //刷新本地视频列表
        localHistoryPanel.GetLocalVideos();
        localHistoryPanel.SetTitle("本地视频");
        // Mode 2 is the local variant of the shared panel; the history page uses 1.
        localHistoryPanel.SwitchHistoryLocalRelativeButton(2);
    }

    public override void Active()
    {
        GalnetixUtReportManager.OnPageDisAppear();
        GalnetixUtReportManager.OnPageAppearWithProperty("Page_Local");
        cardListPanel.ShowCardListPanel(true);
        localHistoryPanel.ShowPanel();
        localHistoryPanel.OnPageBack += OnInputBack;
        base.Active();
    }

    public override void Hide()
    {
        cardListPanel.HideCardListPanel();
        cardListPanel.ClearItems();
        localHistoryPanel.HidePanel();
        localHistoryPanel.OnPageBack -= OnInputBack;
        base.Hide();
    }

    public override void OnInputBack()
    {
        GalnetixUtReportManager.OnButtonClick("Page_Local", "Click_local_back");
        // The spm for this click becomes the next page's url, and the scm is cleared, before
        // UpdateNextPageProperty is called.
        GalnetixUtReportManager.page_url = GalnetixUtReportManager.TryGetSpm("Click_local_back");
        GalnetixUtReportManager.page_scm = null;
        GalnetixUtReportManager.UpdateNextPageProperty();

        EmpityPanel.Instance.Hide();
        ClosePage();
    }
}
