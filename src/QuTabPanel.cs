/*
 * Instantiates the tab prefab, registers a TabListMediator built from its TabPanel component,
 * parents the copy under PanelResQueMgr and reports completion to the queue.
 */
using System.Collections;
using UnityEngine;
using WelriRex;

public class QuTabPanel : BaseQueMember
{
    public QuTabPanel()
        : base()
    {
    }

    protected override void initPath()
    {
        path = "UI/TabPanel";
    }

    protected override IEnumerator loadDone()
    {
        GameObject subHistorylistObject = GameObject.Instantiate(resourceRequest.asset as GameObject) as GameObject;

        TabPanel tabPanel = subHistorylistObject.GetComponentInChildren<TabPanel>();
        ApplicationFacade.Instance.RegisterMediator(new TabListMediator(tabPanel));

        subHistorylistObject.transform.parent = PanelResQueMgr.Instance.transform;

        // Completion follows parenting, as in the other loaders.
        _onInitDone(1);
        yield return null;
    }
}
