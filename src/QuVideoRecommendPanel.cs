/*
 * Instantiates the video-recommend prefab, registers a VideoRecommendMediator built from its
 * VideoRecommendPanel component, parents the copy under PanelResQueMgr and reports completion to
 * the queue.
 */
using System.Collections;
using UnityEngine;
using WelriRex;

public class QuVideoRecommendPanel : BaseQueMember
{
    public QuVideoRecommendPanel()
        : base()
    {
    }

    protected override void initPath()
    {
        path = "UI/VideoRecommendPanel";
    }

    protected override IEnumerator loadDone()
    {
        // No name is assigned, so Unity's clone name stays.
        GameObject waitingRoomObject = GameObject.Instantiate(resourceRequest.asset as GameObject) as GameObject;
        VideoRecommendPanel waitingRoom = waitingRoomObject.GetComponentInChildren<VideoRecommendPanel>();
        ApplicationFacade.Instance.RegisterMediator(new VideoRecommendMediator(waitingRoom));

        waitingRoomObject.transform.parent = PanelResQueMgr.Instance.transform;

        _onInitDone(1);
        yield return null;
    }
}
