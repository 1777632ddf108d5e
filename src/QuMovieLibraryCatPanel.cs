/*
 * Instantiates the movie-library category prefab and pairs its MovieLibraryCatPanel with a
 * MovieLibraryCatMediator registered without a key argument. It then parents the copy under
 * PanelResQueMgr and reports completion once.
 */
using System.Collections;
using UnityEngine;
using WelriRex;

public class QuMovieLibraryCatPanel : BaseQueMember
{
    public QuMovieLibraryCatPanel()
        : base()
    {
    }

    protected override void initPath()
    {
        path = "UI/MovieLibraryCatPanel";
    }

    protected override IEnumerator loadDone()
    {
        // No name is set, so the object keeps the clone name Unity gives it.
        GameObject movieLibraryCatObject = GameObject.Instantiate(resourceRequest.asset as GameObject) as GameObject;

        MovieLibraryCatPanel movieLibraryCatPanel = movieLibraryCatObject.GetComponentInChildren<MovieLibraryCatPanel>();
        ApplicationFacade.Instance.RegisterMediator(new MovieLibraryCatMediator(movieLibraryCatPanel));

        movieLibraryCatObject.transform.parent = PanelResQueMgr.Instance.transform;

        _onInitDone(1);
        yield return null;
    }
}
