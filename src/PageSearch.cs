/*
 * Runs the search page. Active reports the page view, shows the search mediator's view, opens the
 * shared keyboard, moves and tilts it, swaps the keyboard's function key from icon to search and
 * dims its background. Hide undoes each of these and puts the keyboard back at the origin. The
 * back handler is attached to the mediator's OnPageBack in Active and detached in Hide, so it is
 * only subscribed while the page is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using PureMVC.Interfaces;
using WelriRex;

public class PageSearch : WelriRexPage
{
    private SearchMediator localHistoryPanel;

    private Vector3 keyPosOld;

    private GameObject KeyFuncIcon;
    private GameObject KeyFuncSearch;
    private GameObject KeyBack;

    /// <summary>
    /// White at alpha 100/255 (about 0.39) dims the keyboard background while this page is shown.
    /// colorOther is fully opaque white, which Hide restores.
    /// </summary>
    Color colorThis = new Color(1.0f, 1f, 1f, 100 / 255f);
    Color colorOther = new Color(1.0f, 1.0f, 1.0f, 1.0f);

    public PageSearch() : base(UIType.Normal, UIMode.HideOther)
    {
    }

    public override void Init()
    {
        localHistoryPanel = (SearchMediator)ApplicationFacade.Instance.RetrieveMediator("SearchMediator");
    }

    public override void Refresh()
    {

    }

    public override void Active()
    {
        GalnetixUtReportManager.OnPageDisAppear();
        GalnetixUtReportManager.OnPageAppearWithProperty("Page_Local");
        localHistoryPanel.ShowView();
        YTapping.YKeyManager.keyboard.Show(null);
        keyPosOld = YTapping.YKeyManager.keyboard.gameObject.transform.position;
        // This position and the -30 degree tilt on X apply only while this page is shown. Hide
        // resets both to zero.
        SingletonMono<YTapping.YKeyManager>.Instance.keyboardObj.transform.position = new Vector3(0f, -1.18f, 0.44f);
        SingletonMono<YTapping.YKeyManager>.Instance.keyboardObj.transform.rotation = Quaternion.Euler(new Vector3(-30f, 0f, 0f));
        localHistoryPanel.OnPageBack += OnInputBack;

        // The keyboard key objects are looked up by name on the first Active and cached.
        // GameObject.Find only returns active objects, so "YKeyfunc_" and "kb_bg" must be active
        // in the scene at that moment.
        if (this.KeyFuncIcon == null)
        {
            GameObject g = GameObject.Find("YKeyfunc_");
            KeyFuncIcon = g.transform.Find("icon").gameObject;
            KeyFuncSearch = g.transform.Find("Search").gameObject;
            KeyBack = GameObject.Find("kb_bg");
        }

        KeyFuncIcon.SetActive(false);
        KeyFuncSearch.SetActive(true);
        KeyBack.GetComponent<Image>().color = colorThis;
        
        base.Active();
    }

    public override void Hide()
    {
        // Reverses the key swap and background tint from Active, so other pages get the keyboard
        // in its normal state.
        KeyFuncSearch.SetActive(false);
        KeyFuncIcon.SetActive(true);
        KeyBack.GetComponent<Image>().color = colorOther;

        YTapping.YKeyManager.keyboard.Hide();
        localHistoryPanel.HideView();
        localHistoryPanel.OnPageBack -= OnInputBack;

        SingletonMono<YTapping.YKeyManager>.Instance.keyboardObj.transform.position = Vector3.zero;
        SingletonMono<YTapping.YKeyManager>.Instance.keyboardObj.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));

        base.Hide();
    }

    public override void OnInputBack()
    {
        GalnetixUtReportManager.OnButtonClick("Page_Local", "Click_local_back");
        // The back-click key becomes the next page's url and scm is cleared before
        // UpdateNextPageProperty reads them.
        GalnetixUtReportManager.page_url = GalnetixUtReportManager.TryGetSpm("Click_local_back");
        GalnetixUtReportManager.page_scm = null;
        GalnetixUtReportManager.UpdateNextPageProperty();
        EmpityPanel.Instance.Hide();
        ClosePage();
    }

}
