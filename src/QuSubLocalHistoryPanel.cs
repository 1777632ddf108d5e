/*
 * Instantiates the sub-local-history prefab and registers a LocalHistoryListMediator that takes
 * both the static SubHistoryListPanel.instance and this copy's SubLocalHistoryPanel. It then
 * parents the copy and reports completion.
 */
using System.Collections;
using UnityEngine;
using WelriRex;

public class QuSubLocalHistoryPanel : BaseQueMember
{
    public QuSubLocalHistoryPanel()
        : base()
    {
    }

    protected override void initPath()
    {
        path = "UI/SubLocalHistoryPanel";
    }

	protected override IEnumerator loadDone()
	{
        GameObject localHistoryObject = GameObject.Instantiate(resourceRequest.asset as GameObject) as GameObject;
        SubLocalHistoryPanel localHistoryPanel = localHistoryObject.GetComponentInChildren<SubLocalHistoryPanel>();
        // The static instance is read once, at registration time, and passed on as it stands.
        ApplicationFacade.Instance.RegisterMediator(new LocalHistoryListMediator(SubHistoryListPanel.instance ?? null, localHistoryPanel));

        localHistoryObject.transform.parent = PanelResQueMgr.Instance.transform;

        _onInitDone(1);
        yield return null;
    }
}
