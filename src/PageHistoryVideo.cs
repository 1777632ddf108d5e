/*
 * Shows the watch-history list by reusing the shared local/history list mediator and card panel,
 * setting its title and selecting mode 1 on Refresh. Active subscribes the panel's back and clean
 * events and Hide removes them again, so handlers do not pile up across visits.
 */
using UnityEngine;
using WelriRex;

public class PageHistoryVideo : WelriRexPage
{
    private LocalHistoryListMediator localHistoryPanel;
    private SubHistoryListMediator cardListPanel;

    public PageHistoryVideo() : base(UIType.Normal, UIMode.HideOther)
    {

    }

    public override void Init()
    {
        localHistoryPanel = (LocalHistoryListMediator)ApplicationFacade.Instance.RetrieveMediator("LocalHistoryListMediator");
        cardListPanel = (SubHistoryListMediator)ApplicationFacade.Instance.RetrieveMediator("SubHistoryListMediator");
    }

    public override void Refresh()
    {
        //刷新历史视频列表
        localHistoryPanel.RefreshHistory();
        localHistoryPanel.SetTitle("历史记录");
        // 1 selects the history mode of the shared panel; PageLocalVideo passes 2 to the same
        // panel.
        localHistoryPanel.SwitchHistoryLocalRelativeButton(1);
    }

    public override void Active()
    {
        GalnetixUtReportManager.OnPageDisAppear();
        GalnetixUtReportManager.OnPageAppearWithProperty("Page_History");
        cardListPanel.ShowCardListPanel(true);
        localHistoryPanel.ShowPanel();
        localHistoryPanel.OnPageBack += OnInputBack;
        localHistoryPanel.OnCleanClick += CleanHistoryData; //添加horizontal button clean 按钮
        base.Active();
    }

    public override void Hide()
    {
        cardListPanel.HideCardListPanel();
        cardListPanel.ClearItems();
        localHistoryPanel.HidePanel();
        localHistoryPanel.OnPageBack -= OnInputBack;
        localHistoryPanel.OnCleanClick -= CleanHistoryData;
        base.Hide();
    }

    public override void OnInputBack()
    {
        EmpityPanel.Instance.Hide();
        ClosePage();
    }

    public void CleanHistoryData()
    {
        // Handler for the panel's clean event; it only switches the empty placeholder to variant
        // 1, the same number used for history mode.
        EmpityPanel.Instance.SwitchHistoryLocalEmpity(1);
    }
}
