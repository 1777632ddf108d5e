/*
 * Instantiates the giant-screen prefab as GiantScreen_home and registers a GiantScreenMediator for
 * it under the key GiantScreenMediator_HOME, then parents the copy and reports completion.
 */
using System.Collections;
using UnityEngine;
using WelriRex;

public class QuGiantScreenPanel : BaseQueMember
{
    public QuGiantScreenPanel()
        : base()
    {
    }

    protected override void initPath()
    {
        path = "UI/GiantScreenPanel";
    }

    protected override IEnumerator loadDone()
    {
        GameObject waitingRoomObject = GameObject.Instantiate(resourceRequest.asset as GameObject) as GameObject;
        waitingRoomObject.name = "GiantScreen_home";
        GiantScreenPanel waitingRoom = waitingRoomObject.GetComponentInChildren<GiantScreenPanel>();
        // QuQuickFlipPanel passes this same key to its cinema flip-panel mediator, so the two
        // strings must stay identical.
        ApplicationFacade.Instance.RegisterMediator(new GiantScreenMediator(waitingRoom, "GiantScreenMediator_HOME"));

        waitingRoomObject.transform.parent = PanelResQueMgr.Instance.transform;

        _onInitDone(1);
        yield return null;
    }
}
