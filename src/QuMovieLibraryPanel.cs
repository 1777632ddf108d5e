/*
 * Instantiates the movie-library prefab as MovieLibraryPanel and registers a MovieLibraryMediator
 * for it under the key MovieLibraryMediator, then parents the copy and reports completion.
 */
using System.Collections;
using UnityEngine;
using WelriRex;

public class QuMovieLibraryPanel : BaseQueMember
{
    public QuMovieLibraryPanel()
        : base()
    {
    }

    protected override void initPath()
    {
        path = "UI/MovieLibraryPanel";
    }

    protected override IEnumerator loadDone()
    {
        GameObject waitingRoomObject = GameObject.Instantiate(resourceRequest.asset as GameObject) as GameObject;
        waitingRoomObject.name = "MovieLibraryPanel";
        MovieLibraryPanel waitingRoom = waitingRoomObject.GetComponentInChildren<MovieLibraryPanel>();
        // QuQuickFlipPanel refers to this key by string for its movie-library flip panel, so
        // renaming the key here means changing it there as well.
        ApplicationFacade.Instance.RegisterMediator(new MovieLibraryMediator(waitingRoom, "MovieLibraryMediator"));

        waitingRoomObject.transform.parent = PanelResQueMgr.Instance.transform;

        _onInitDone(1);
        yield return null;
    }
}
