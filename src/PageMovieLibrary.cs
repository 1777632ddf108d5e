/*
 * Movie library page that shows the library, category and quick-flip mediators on Active and hides
 * them in reverse order on Hide. Init also calls SetMovieLibraryCategory on the data manager. Back
 * clears the library cards, hides the empty placeholder and closes the page.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using WelriRex;

public class PageMovieLibrary : WelriRexPage
{
    private MovieLibraryMediator movieLibraryMediator;
    private MovieLibraryCatMediator movieLibraryCatMediator;
    private QuickFlipMediator quickFlipMediator;

    public PageMovieLibrary() : base(UIType.Normal, UIMode.HideOther)
    {

    }

    public override void Init()
    {
        movieLibraryMediator = (MovieLibraryMediator)ApplicationFacade.Instance.RetrieveMediator("MovieLibraryMediator");
        movieLibraryCatMediator = (MovieLibraryCatMediator)ApplicationFacade.Instance.RetrieveMediator("MovieLibraryCatMediator");
        movieLibraryMediator.OnPageBack += OnInputBack;
        GalnetixDataManager.SetMovieLibraryCategory();
        // The quick-flip mediator instance registered under the movie-library-specific name.
        quickFlipMediator = (QuickFlipMediator)ApplicationFacade.Instance.RetrieveMediator("QuickFlipMediator_MOVIELIBRARY");
    }



    public override void Refresh()
    {
    }

    public override void Active()
    {
        GalnetixUtReportManager.OnPageDisAppear();
        GalnetixUtReportManager.OnPageAppearWithProperty();

        movieLibraryMediator.ShowView();
        movieLibraryCatMediator.ShowCategoryPanel();
        // On each activation the category panel is shown with its text screen panel hidden.
        movieLibraryCatMediator.HideTextScreenPanel();
        quickFlipMediator.ShowView();
        base.Active();
    }

    public override void Hide()
    {
        quickFlipMediator.HideView();
        movieLibraryCatMediator.HideCategoryPanel();
        movieLibraryMediator.HideView();
        base.Hide();
    }

    public override void OnInputBack()
    {
        // ExitClearCard runs before the page closes.
        movieLibraryMediator.ExitClearCard();
        EmpityPanel.Instance.Hide();
        ClosePage();
    }
}
