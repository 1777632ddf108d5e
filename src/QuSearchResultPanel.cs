/*
 * Instantiates the search-result prefab, registers a SearchResultMediator for its
 * SearchResultPanel under the key SearchResultMediator, parents the copy and reports completion.
 */
using System.Collections;
using UnityEngine;
using WelriRex;

public class QuSearchResultPanel : BaseQueMember
{
    public QuSearchResultPanel()
        : base()
    {
    }

    protected override void initPath()
    {
        path = "UI/SearchResultPanel";
    }

    protected override IEnumerator loadDone()
    {
        GameObject searchResultObject = GameObject.Instantiate(resourceRequest.asset as GameObject) as GameObject;

        SearchResultPanel searchResultPanel = searchResultObject.GetComponentInChildren<SearchResultPanel>();
        // QuQuickFlipPanel passes this key to its search-result flip mediator, so the two strings
        // must match.
        ApplicationFacade.Instance.RegisterMediator(new SearchResultMediator(searchResultPanel, "SearchResultMediator"));

        searchResultObject.transform.parent = PanelResQueMgr.Instance.transform;

        _onInitDone(1);
        yield return null;
    }
}
