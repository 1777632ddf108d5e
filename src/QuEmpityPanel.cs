/*
 * Instantiates the empty-panel prefab, wraps its EmpityPanel component in an EmpityPanelMediator
 * registered with the facade, parents the copy under PanelResQueMgr and then reports completion.
 */
using System.Collections;
using UnityEngine;
using WelriRex;

public class QuEmpityPanel : BaseQueMember
{
    public QuEmpityPanel()
        : base()
    {
    }

    protected override void initPath()
    {
        path = "UI/EmpityPanel";
    }

    protected override IEnumerator loadDone()
    {
        GameObject waitingRoomObject = GameObject.Instantiate(resourceRequest.asset as GameObject) as GameObject;
        EmpityPanel waitingRoom = waitingRoomObject.GetComponentInChildren<EmpityPanel>();
        ApplicationFacade.Instance.RegisterMediator(new EmpityPanelMediator(waitingRoom));

        waitingRoomObject.transform.parent = PanelResQueMgr.Instance.transform;

        // Completion is reported only after parenting.
        _onInitDone(1);
        yield return null;
    }
}
