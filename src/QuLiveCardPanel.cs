/*
 * Instantiates the live card prefab as LivePanel, registers a LiveMediator for its LivePanel
 * component under LiveMediator_HOME, parents the copy under PanelResQueMgr and reports completion.
 */
using System.Collections;
using UnityEngine;
using WelriRex;

public class QuLiveCardPanel : BaseQueMember
{
    public QuLiveCardPanel()
        : base()
    {
    }

    protected override void initPath()
    {
        path = "UI/LiveCardPanel";
    }

    protected override IEnumerator loadDone()
    {
        GameObject waitingRoomObject = GameObject.Instantiate(resourceRequest.asset as GameObject) as GameObject;
        waitingRoomObject.name = "LivePanel";
        // The first LivePanel found in the copy's hierarchy, root included, is the one handed to
        // the mediator.
        LivePanel waitingRoom = waitingRoomObject.GetComponentInChildren<LivePanel>();
        ApplicationFacade.Instance.RegisterMediator(new LiveMediator(waitingRoom, "LiveMediator_HOME"));

        waitingRoomObject.transform.parent = PanelResQueMgr.Instance.transform;

        _onInitDone(1);
        yield return null;
    }
}
