/*
 * Instantiates the sub-history list prefab and registers a SubHistoryListMediator for its
 * SubHistoryListPanel under the key SubHistoryListMediator. It then parents the copy under
 * PanelResQueMgr and reports completion.
 */
using System.Collections;
using UnityEngine;
using WelriRex;

public class QuSubHistoryList : BaseQueMember
{
    public QuSubHistoryList()
        : base()
    {
    }

    protected override void initPath()
    {
        path = "UI/SubHistoryListPanel";
    }

    protected override IEnumerator loadDone()
    {
        GameObject subHistorylistObject = GameObject.Instantiate(resourceRequest.asset as GameObject) as GameObject;

        // QuSubLocalHistoryPanel reads the static SubHistoryListPanel.instance when it loads,
        // passing it on to its own mediator.
        SubHistoryListPanel subHistorylistPanel = subHistorylistObject.GetComponentInChildren<SubHistoryListPanel>();
        ApplicationFacade.Instance.RegisterMediator(new SubHistoryListMediator(subHistorylistPanel, "SubHistoryListMediator"));

        subHistorylistObject.transform.parent = PanelResQueMgr.Instance.transform;

        _onInitDone(1);
        yield return null;
    }
}
