/*
 * Instantiates the user-profile prefab, registers a UserProfileMediator built from its
 * UserProfilePanel component alone, parents the copy under PanelResQueMgr and then reports
 * completion.
 */
using System.Collections;
using UnityEngine;
using WelriRex;

public class QuUserProfilePanel : BaseQueMember
{
    public QuUserProfilePanel()
        : base()
    {
    }

    protected override void initPath()
    {
        path = "UI/UserProfilePanel";
    }

    protected override IEnumerator loadDone()
    {
        // No name is set, so the copy keeps Unity's clone name.
        GameObject waitingRoomObject = GameObject.Instantiate(resourceRequest.asset as GameObject) as GameObject;
        UserProfilePanel waitingRoom = waitingRoomObject.GetComponentInChildren<UserProfilePanel>();
        ApplicationFacade.Instance.RegisterMediator(new UserProfileMediator(waitingRoom));

        waitingRoomObject.transform.parent = PanelResQueMgr.Instance.transform;

        _onInitDone(1);
        yield return null;
    }
}
