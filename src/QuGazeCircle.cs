/*
 * Instantiates the gaze-circle prefab, which comes from the Screens folder rather than UI, and
 * names it GazeCircle. It registers a GazeCircleMediator for its GazeCirclePanel under the key
 * GazeCircleMediator, then parents the copy and reports completion.
 */
using System.Collections;
using UnityEngine;
using WelriRex;

public class QuGazeCircle : BaseQueMember
{
    public QuGazeCircle()
        : base()
    {
    }

    protected override void initPath()
    {
        path = "Screens/GazeCircle";
    }

    protected override IEnumerator loadDone()
    {
        GameObject waitingRoomObject = GameObject.Instantiate(resourceRequest.asset as GameObject) as GameObject;
        waitingRoomObject.name = "GazeCircle";
        // GetComponentInChildren also checks the root object itself.
        GazeCirclePanel waitingRoom = waitingRoomObject.GetComponentInChildren<GazeCirclePanel>();
        ApplicationFacade.Instance.RegisterMediator(new GazeCircleMediator(waitingRoom, "GazeCircleMediator"));

        waitingRoomObject.transform.parent = PanelResQueMgr.Instance.transform;

        _onInitDone(1);
        yield return null;
    }
}
