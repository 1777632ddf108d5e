/*
 * Instantiates the live-tidbits prefab as LiveTidbitsPanel, registers a LiveTidbitsMediator under
 * that key for its LiveTidbitsPanel component, parents the copy under PanelResQueMgr and reports
 * completion.
 */
using System.Collections;
using UnityEngine;
using WelriRex;

public class QuLiveTidbitsPanel : BaseQueMember
{
    public QuLiveTidbitsPanel()
        : base()
    {
    }

    protected override void initPath()
    {
        path = "UI/LiveTidbitsPanel";
    }

    protected override IEnumerator loadDone()
    {
        GameObject waitingRoomObject = GameObject.Instantiate(resourceRequest.asset as GameObject) as GameObject;
        waitingRoomObject.name = "LiveTidbitsPanel";
        LiveTidbitsPanel waitingRoom = waitingRoomObject.GetComponentInChildren<LiveTidbitsPanel>();
        ApplicationFacade.Instance.RegisterMediator(new LiveTidbitsMediator(waitingRoom, "LiveTidbitsMediator"));

        waitingRoomObject.transform.parent = PanelResQueMgr.Instance.transform;

        // Completion is reported after parenting, so anything triggered by it finds the panel
        // already placed under PanelResQueMgr.
        _onInitDone(1);
        yield return null;
    }
}
