/*
 * Instantiates the search prefab, registers a SearchMediator built from its SearchPanel component
 * alone, parents the copy under PanelResQueMgr and reports completion.
 */
using System.Collections;
using UnityEngine;
using WelriRex;

public class QuSearchPanel : BaseQueMember
{
    public QuSearchPanel()
        : base()
    {
    }

    protected override void initPath()
    {
        path = "UI/SearchPanel";
    }

    protected override IEnumerator loadDone()
    {
        // No name is assigned, so the copy keeps Unity's clone name.
        GameObject waitingRoomObject = GameObject.Instantiate(resourceRequest.asset as GameObject) as GameObject;
        SearchPanel waitingRoom = waitingRoomObject.GetComponentInChildren<SearchPanel>();
        ApplicationFacade.Instance.RegisterMediator(new SearchMediator(waitingRoom));

        waitingRoomObject.transform.parent = PanelResQueMgr.Instance.transform;

        _onInitDone(1);
        yield return null;
    }
}
