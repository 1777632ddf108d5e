/*
 * Instantiates the sub-album prefab and registers an AlbumMediator that pairs its SubAlbumPanel
 * with the static CardListPanel.subCardlistPanel, then parents the copy and reports completion.
 */
using System.Collections;
using UnityEngine;
using WelriRex;

public class QuSubAlbumPanel : BaseQueMember
{
    public QuSubAlbumPanel()
        : base()
    {
    }

    protected override void initPath()
    {
        path = "UI/SubAlbumPanel";
    }

    protected override IEnumerator loadDone()
    {
        GameObject albumObject = GameObject.Instantiate(resourceRequest.asset as GameObject) as GameObject;

        SubAlbumPanel albumPanel = albumObject.GetComponentInChildren<SubAlbumPanel>();
        // The static field is read at this moment, so its value depends on what has been loaded
        // before this runs.
        ApplicationFacade.Instance.RegisterMediator(new AlbumMediator(CardListPanel.subCardlistPanel, albumPanel));

        albumObject.transform.parent = PanelResQueMgr.Instance.transform;

        _onInitDone(1);
        yield return null;
    }
}
