/*
 * Builds four flip panels from one loaded prefab, instantiating each in its own frame and naming
 * it for its context. Each gets a QuickFlipMediator with its own key plus a second string naming
 * another mediator; the first copy gets an empty string instead. The non-empty second strings
 * match the keys registered by the giant-screen, movie-library and search-result loaders. Each
 * copy is parented right after its mediator is registered, and completion is reported one
 * end-of-frame wait after the last copy.
 */
using System.Collections;
using UnityEngine;
using WelriRex;

public class QuQuickFlipPanel : BaseQueMember
{
    public QuQuickFlipPanel()
        : base()
    {
    }

    protected override void initPath()
    {
        path = "UI/QuickFlipPanel";
    }

    protected override IEnumerator loadDone()
    {
        // The asset is cast once and reused as the template for all four copies.
        GameObject QuickFlipPanelObject = resourceRequest.asset as GameObject;

        // Five end-of-frame waits split the work: one before the first copy, one between each pair
        // of copies, and one after the last.
        yield return new WaitForEndOfFrame();

        GameObject QuickFlipProfile = GameObject.Instantiate(QuickFlipPanelObject) as GameObject;
        QuickFlipProfile.name = "QuickFlipPanel_pano360";
        // The first copy passes string.Empty as the second argument instead of another mediator's
        // key.
        ApplicationFacade.Instance.RegisterMediator(
            new QuickFlipMediator(
                QuickFlipProfile.GetComponentInChildren<QuickFlipPanel>()
                , "QuickFlipMediator"
                , string.Empty
                )
            );
        QuickFlipProfile.transform.parent = PanelResQueMgr.Instance.transform;

        yield return new WaitForEndOfFrame();

        GameObject QuickFlipProfile_cinema = GameObject.Instantiate(QuickFlipPanelObject) as GameObject;
        QuickFlipProfile_cinema.name = "QuickFlipPanel_cinema";
        // GiantScreenMediator_HOME must equal the key QuGiantScreenPanel registers.
        ApplicationFacade.Instance.RegisterMediator(
            new QuickFlipMediator(
                QuickFlipProfile_cinema.GetComponentInChildren<QuickFlipPanel>()
                , "QuickFlipMediator_CINEMA"
                , "GiantScreenMediator_HOME"
                )
            );
        QuickFlipProfile_cinema.transform.parent = PanelResQueMgr.Instance.transform;

        yield return new WaitForEndOfFrame();

        GameObject QuickFlipProfile_MovieLibrary = GameObject.Instantiate(QuickFlipPanelObject) as GameObject;
        QuickFlipProfile_MovieLibrary.name = "QuickFlipProfile_MovieLibrary";
        // MovieLibraryMediator must equal the key QuMovieLibraryPanel registers.
        ApplicationFacade.Instance.RegisterMediator(
            new QuickFlipMediator(
                QuickFlipProfile_MovieLibrary.GetComponentInChildren<QuickFlipPanel>()
                , "QuickFlipMediator_MOVIELIBRARY"
                , "MovieLibraryMediator"
                )
            );
        QuickFlipProfile_MovieLibrary.transform.parent = PanelResQueMgr.Instance.transform;

        yield return new WaitForEndOfFrame();

        GameObject QuickFlipProfile_SearchResult = GameObject.Instantiate(QuickFlipPanelObject) as GameObject;
        QuickFlipProfile_SearchResult.name = "QuickFlipProfile_SearchResult";
        // SearchResultMediator must equal the key QuSearchResultPanel registers.
        ApplicationFacade.Instance.RegisterMediator(
            new QuickFlipMediator(
                QuickFlipProfile_SearchResult.GetComponentInChildren<QuickFlipPanel>()
                , "QuickFlipMediator_SEARCHRESULT"
                , "SearchResultMediator"
                )
            );
        QuickFlipProfile_SearchResult.transform.parent = PanelResQueMgr.Instance.transform;

        yield return new WaitForEndOfFrame();

        _onInitDone(1);
        yield return null;
    }
}
