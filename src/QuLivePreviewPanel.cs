/*
 * Instantiates the live-preview prefab and registers five mediators against sub-panels of that
 * single copy. Two sub-panels are found by fixed hierarchy paths under Canvas/PosterPanel and
 * three by component type. All five share one root object, which is parented under PanelResQueMgr
 * before completion is reported.
 */
using System.Collections;
using UnityEngine;
using WelriRex;

public class QuLivePreviewPanel : BaseQueMember
{
    public QuLivePreviewPanel()
        : base()
    {
    }

    protected override void initPath()
    {
        path = "UI/LivePreviewPanel";
    }

    protected override IEnumerator loadDone()
    {
        GameObject LivePreviewPanelObject = GameObject.Instantiate(resourceRequest.asset as GameObject) as GameObject;
        LivePreviewPanelObject.name = "LivePreviewPanel";

        // Transform.Find needs this exact path in the prefab. If a child is renamed or moved, Find
        // returns null and the chained GetComponent call throws a NullReferenceException.
        LivePreviewCountDownPanel countDownPanelInPosterView = LivePreviewPanelObject.transform.Find("Canvas/PosterPanel/CountDownPanel").GetComponent<LivePreviewCountDownPanel>();
        ApplicationFacade.Instance.RegisterMediator(new LivePreviewCountDownMediator(countDownPanelInPosterView, "LivePreviewCountDownMediator"));

        LivePreviewInfoPanel infoPanelInPosterView = LivePreviewPanelObject.transform.Find("Canvas/PosterPanel/InfoPanel").GetComponent<LivePreviewInfoPanel>();
        ApplicationFacade.Instance.RegisterMediator(new LivePreviewInfoMediator(infoPanelInPosterView, "LivePreviewInfoMediator"));

        // GetComponentInChildren returns the first match in the hierarchy, so if one of these
        // three types appears more than once, only the first instance gets a mediator.
        LivePreviewPosterPanel posterPanel = LivePreviewPanelObject.GetComponentInChildren<LivePreviewPosterPanel>();
        ApplicationFacade.Instance.RegisterMediator(new LivePreviewPosterMediator(posterPanel, "LivePreviewPosterMediator"));

        LivePreviewTrailerPanel trailerPanel = LivePreviewPanelObject.GetComponentInChildren<LivePreviewTrailerPanel>();
        ApplicationFacade.Instance.RegisterMediator(new LivePreviewTrailerMediator(trailerPanel, "LivePreviewTrailerMediator"));

        LivePreviewWonderfulClipsPanel wonderfulClipsPanel = LivePreviewPanelObject.GetComponentInChildren<LivePreviewWonderfulClipsPanel>();
        ApplicationFacade.Instance.RegisterMediator(new LivePreviewWonderfulClipsMediator(wonderfulClipsPanel, "LivePreviewWonderfulClipsMediator"));

        LivePreviewPanelObject.transform.parent = PanelResQueMgr.Instance.transform;

        _onInitDone(1);
        yield return null;
    }
}
