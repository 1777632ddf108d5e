/*
 * Instantiates the video-control prefab, switches off the game object of its
 * VideoControlPlayPanel, registers a VideoControlPanelMediator for that panel, then parents the
 * copy and reports completion.
 */
using System.Collections;
using UnityEngine;
using WelriRex;

public class QuVideoControlPlayPanel : BaseQueMember
{
    public QuVideoControlPlayPanel()
        : base()
    {
    }

    protected override void initPath()
    {
        path = "UI/VideoControlPlayPanel";
    }

    protected override IEnumerator loadDone()
    {
        GameObject videoControlPanelObj = GameObject.Instantiate(resourceRequest.asset as GameObject) as GameObject;

        VideoControlPlayPanel videoControlPanel = videoControlPanelObj.GetComponentInChildren<VideoControlPlayPanel>();
        // Only the panel's own object is deactivated, before the mediator is built. If the panel
        // sits on a child, the instantiated root stays active while the panel starts hidden.
        videoControlPanel.gameObject.SetActive(false);
        ApplicationFacade.Instance.RegisterMediator(new VideoControlPanelMediator(videoControlPanel));


        videoControlPanelObj.transform.parent = PanelResQueMgr.Instance.transform;

        _onInitDone(1);
        yield return null;
    }
}
