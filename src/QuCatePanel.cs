/*
 * Instantiates the category-list prefab, hides its panel, registers a CategoryListMediator for it,
 * parents the copy under PanelResQueMgr and reports completion.
 */
using System.Collections;
using UnityEngine;
using WelriRex;

public class QuCatePanel : BaseQueMember
{
    public QuCatePanel()
        : base()
    {
    }

    protected override void initPath()
    {
        path = "UI/CategoryPanel";
    }

    protected override IEnumerator loadDone()
    {
        GameObject cateObject = GameObject.Instantiate(resourceRequest.asset as GameObject) as GameObject;
        CategoryListPanel catePanel = cateObject.GetComponentInChildren<CategoryListPanel>();
        // The panel is hidden before its mediator is registered, so it starts out invisible.
        catePanel.HideView();
        ApplicationFacade.Instance.RegisterMediator(new CategoryListMediator(catePanel));

        cateObject.transform.parent = PanelResQueMgr.Instance.transform;

        _onInitDone(1);
        yield return null;
    }
}
