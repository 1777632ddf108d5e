/*
 * Instantiates the resume-play prefab as ResumePlayPanel, registers a ResumePlayMediator under
 * that key for its ResumePlayPanel component, parents the copy under PanelResQueMgr and then
 * reports completion.
 */
using System.Collections;
using UnityEngine;
using WelriRex;

public class QuResumePlay : BaseQueMember
{
    public QuResumePlay()
        : base()
    {
    }

    protected override void initPath()
    {
        path = "UI/ResumePlay";
    }

    protected override IEnumerator loadDone()
    {
        GameObject waitingRoomObject = GameObject.Instantiate(resourceRequest.asset as GameObject) as GameObject;
        waitingRoomObject.name = "ResumePlayPanel";
        // The component is looked up on the root and its children, and the first match is used.
        ResumePlayPanel waitingRoom = waitingRoomObject.GetComponentInChildren<ResumePlayPanel>();
        ApplicationFacade.Instance.RegisterMediator(new ResumePlayMediator(waitingRoom, "ResumePlayMediator"));

        waitingRoomObject.transform.parent = PanelResQueMgr.Instance.transform;

        _onInitDone(1);
        yield return null;
    }
}
