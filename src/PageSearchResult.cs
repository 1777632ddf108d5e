/*
 * Drives the search results page through two mediators fetched by name: the result list and its
 * quick-flip controls. Init attaches the back handler once and selects the search-result category,
 * and Refresh selects it again. Active shows both views after reporting the page, and Hide hides
 * them in reverse order. Back clears the result cards, hides the empty panel and closes the page.
 */
using UnityEngine;
using UnityEngine.UI;
using PureMVC.Interfaces;
using WelriRex;

public class PageSearchResult : WelriRexPage
{
    private SearchResultMediator searchResultMediator;
    private QuickFlipMediator quickFlipMediator;

    public PageSearchResult() : base(UIType.Normal, UIMode.HideOther)
    {
       
    }

    public override void Init()
    {
        searchResultMediator = (SearchResultMediator)ApplicationFacade.Instance.RetrieveMediator("SearchResultMediator");
        searchResultMediator.OnPageBack += OnInputBack;
        GalnetixDataManager.SetSearchResultCategory();
        quickFlipMediator = (QuickFlipMediator)ApplicationFacade.Instance.RetrieveMediator("QuickFlipMediator_SEARCHRESULT");
    }

    public override void Refresh()
    {
        GalnetixDataManager.SetSearchResultCategory();
    }

    public override void Active()
    {
        GalnetixUtReportManager.OnPageDisAppear();
        GalnetixUtReportManager.OnPageAppearWithProperty();
        searchResultMediator.ShowView();
        quickFlipMediator.ShowView();
        
        base.Active();
    }

    public override void Hide()
    {
        quickFlipMediator.HideView();
        searchResultMediator.HideView();
        
        base.Hide();
    }

    public override void OnInputBack()
    {        
        searchResultMediator.ExitClearCard();
        EmpityPanel.Instance.Hide();
        ClosePage();
    }

}
