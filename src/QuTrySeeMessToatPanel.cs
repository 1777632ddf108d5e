/*
 * Instantiates the prefab at UI/TrySeeMessToatPanel and registers a TrySeeMessToatMediator for the
 * TrySeeMessToatPanel on its root. It then parents the copy under PanelResQueMgr and reports
 * completion.
 */
using System.Collections;
using UnityEngine;
using WelriRex;

public class QuTrySeeMessToatPanel : BaseQueMember
{
    public QuTrySeeMessToatPanel()
        : base()
    {
    }

    protected override void initPath()
    {
        path = "UI/TrySeeMessToatPanel";
    }

    protected override IEnumerator loadDone()
    {
        GameObject trySeeMessToat = GameObject.Instantiate(resourceRequest.asset as GameObject) as GameObject;
        // Unlike the other loaders this uses GetComponent, so the component must sit on the root
        // object itself, not on a child.
        TrySeeMessToatPanel trySeeMessToatPanel = trySeeMessToat.GetComponent<TrySeeMessToatPanel>();
        ApplicationFacade.Instance.RegisterMediator(new TrySeeMessToatMediator(trySeeMessToatPanel));

        trySeeMessToat.transform.parent = PanelResQueMgr.Instance.transform;

        _onInitDone(1);
        yield return null;
    }
}
