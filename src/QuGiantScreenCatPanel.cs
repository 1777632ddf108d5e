/*
 * Instantiates the giant-screen category prefab and drives its CategoryListPanel through a
 * GiantScreenCatMediator. This is the same panel component type the category screen uses, but
 * under a different mediator. The copy is then parented and completion reported.
 */
using System.Collections;
using UnityEngine;
using WelriRex;

public class QuGiantScreenCatPanel : BaseQueMember
{
    public QuGiantScreenCatPanel()
        : base()
    {
    }

    protected override void initPath()
    {
        path = "UI/GiantScreenCatPanel";
    }

    protected override IEnumerator loadDone()
    {
        GameObject giantScreenCatObject = GameObject.Instantiate(resourceRequest.asset as GameObject) as GameObject;

        CategoryListPanel giantScreenCatPanel = giantScreenCatObject.GetComponentInChildren<CategoryListPanel>();
        ApplicationFacade.Instance.RegisterMediator(new GiantScreenCatMediator(giantScreenCatPanel));

        giantScreenCatObject.transform.parent = PanelResQueMgr.Instance.transform;

        _onInitDone(1);
        yield return null;
    }
}
