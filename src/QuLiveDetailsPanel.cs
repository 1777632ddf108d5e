/*
 * Instantiates the live-details prefab under the name LiveDetailsPanel and hands its
 * LiveDetailsPanel component to a LiveDetailsMediator registered as LiveDetailsMediator. It
 * reports completion only after parenting the copy under PanelResQueMgr.
 */
using System.Collections;
using UnityEngine;
using WelriRex;

public class QuLiveDetailsPanel : BaseQueMember
{
    public QuLiveDetailsPanel()
        : base()
    {
    }

    protected override void initPath()
    {
        path = "UI/LiveDetailsPanel";
    }

    protected override IEnumerator loadDone()
    {
        GameObject waitingRoomObject = GameObject.Instantiate(resourceRequest.asset as GameObject) as GameObject;
        waitingRoomObject.name = "LiveDetailsPanel";

        // Unity returns null here if the prefab has no such component, and the mediator is then
        // built with null.
        LiveDetailsPanel waitingRoom = waitingRoomObject.GetComponentInChildren<LiveDetailsPanel>();
        ApplicationFacade.Instance.RegisterMediator(new LiveDetailsMediator(waitingRoom, "LiveDetailsMediator"));

        waitingRoomObject.transform.parent = PanelResQueMgr.Instance.transform;

        _onInitDone(1);
        yield return null;
    }
}
