/*
 * Instantiates the two-confirmation prefab under the name ConfirmToastPanel and registers a
 * ConfirmToastMediator for its TwoConfirmationPanel under the key Mediator. It then parents the
 * copy and reports completion.
 */
using System.Collections;
using UnityEngine;
using WelriRex;

public class QuTwoConfirmationPanel : BaseQueMember
{
    public QuTwoConfirmationPanel()
        : base()
    {
    }

    protected override void initPath()
    {
        path = "UI/TwoConfirmationPanel";
    }

    protected override IEnumerator loadDone()
    {
        GameObject waitingRoomObject = GameObject.Instantiate(resourceRequest.asset as GameObject) as GameObject;
        waitingRoomObject.name = "ConfirmToastPanel";
        TwoConfirmationPanel waitingRoom = waitingRoomObject.GetComponentInChildren<TwoConfirmationPanel>();
        // Looking this mediator up by name needs the plain string Mediator, not a name derived
        // from the panel.
        ApplicationFacade.Instance.RegisterMediator(new ConfirmToastMediator(waitingRoom, "Mediator"));

        waitingRoomObject.transform.parent = PanelResQueMgr.Instance.transform;

        _onInitDone(1);
        yield return null;
    }
}
