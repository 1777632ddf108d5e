/*
 * Instantiates the video-selection prefab, registers a VideoSelectionMediator built from its
 * VideoSelectionPanel component, parents the copy under PanelResQueMgr and reports completion to
 * the queue.
 */
using System.Collections;
using UnityEngine;
using WelriRex;

public class QuVideoSelectionPanel : BaseQueMember
{
    public QuVideoSelectionPanel()
        : base()
    {
    }

    protected override void initPath()
    {
        path = "UI/VideoSelectionPanel";
    }

    protected override IEnumerator loadDone()
    {
        GameObject waitingRoomObject = GameObject.Instantiate(resourceRequest.asset as GameObject) as GameObject;
        VideoSelectionPanel waitingRoom = waitingRoomObject.GetComponentInChildren<VideoSelectionPanel>();
        ApplicationFacade.Instance.RegisterMediator(new VideoSelectionMediator(waitingRoom));

        waitingRoomObject.transform.parent = PanelResQueMgr.Instance.transform;

        // Completion is reported only once the copy is parented.
        _onInitDone(1);
        yield return null;
    }
}
