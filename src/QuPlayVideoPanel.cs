/*
 * Instantiates the play-video prefab, registers a PlayVideoMediator for its PlayVideoPanel
 * component, parents the copy under PanelResQueMgr and reports completion to the queue.
 */
using System.Collections;
using UnityEngine;
using WelriRex;

public class QuPlayVideoPanel : BaseQueMember
{
    public QuPlayVideoPanel()
        : base()
    {
    }

    protected override void initPath()
    {
        path = "UI/PlayVideoPanel";
    }

    protected override IEnumerator loadDone()
    {
        GameObject waitingRoomObject = GameObject.Instantiate(resourceRequest.asset as GameObject) as GameObject;
        PlayVideoPanel waitingRoom = waitingRoomObject.GetComponentInChildren<PlayVideoPanel>();
        ApplicationFacade.Instance.RegisterMediator(new PlayVideoMediator(waitingRoom));

        waitingRoomObject.transform.parent = PanelResQueMgr.Instance.transform;

        // The value 1 is passed here just as in every other loader in this set.
        _onInitDone(1);
        yield return null;
    }
}
