/*
 * Instantiates the local/history prefab, finds its LocalAndHistoryPanel component and registers a
 * LocalAndHistoryMediator built from that panel alone, with no key string. It then parents the
 * copy under PanelResQueMgr and reports completion.
 */
using System.Collections;
using UnityEngine;
using WelriRex;

public class QuLocalHistoryPanel : BaseQueMember
{
    public QuLocalHistoryPanel()
        : base()
    {
    }

    protected override void initPath()
    {
        path = "UI/LocalHistoryPanel";
    }

    protected override IEnumerator loadDone()
    {
        // No name is assigned, so the copy keeps Unity's default clone name.
        GameObject waitingRoomObject = GameObject.Instantiate(resourceRequest.asset as GameObject) as GameObject;
        LocalAndHistoryPanel waitingRoom = waitingRoomObject.GetComponentInChildren<LocalAndHistoryPanel>();
        ApplicationFacade.Instance.RegisterMediator(new LocalAndHistoryMediator(waitingRoom));

        waitingRoomObject.transform.parent = PanelResQueMgr.Instance.transform;

        _onInitDone(1);
        yield return null;
    }
}
