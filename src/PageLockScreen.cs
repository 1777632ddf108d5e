/*
 * Locks the view in place during playback. Active locks the current screen, pins the video UI to
 * the camera, shows a hint toast and disables the play-control tap; in gaze mode it also shows the
 * unlock panel and flags the gaze raycast as locking. Hide reverses each step, then restores the
 * movie scene, recenters, and re-shows the play controls after a short delay. Back, a double tap
 * on nothing, or the unlock panel's button each close the page.
 */
using UnityEngine;
using WelriRex;

public class PageLockScreen : WelriRexPage
{
    VideoControlPanelMediator videoControlPanelMediator = null;
    UnlockScreenPanel unlockScreenPanel = null;
    LockGazeRaycast lockGazeRaycast = null;
    public PageLockScreen() : base(UIType.Normal, UIMode.NeedBack)
    {

    }

    public override void Init()
    {
        Debug.Log("=====PageLockScreen Init");

        videoControlPanelMediator = (VideoControlPanelMediator)ApplicationFacade.Instance.RetrieveMediator("VideoControlPanelMediator");
        var obj = UnityEngine.Object.Instantiate(ResManager.Load("UI/UnlockPanel") as GameObject);
        unlockScreenPanel = obj.transform.GetComponentInChildren<UnlockScreenPanel>();
        unlockScreenPanel.OnUnlockClick = () =>
        {
            WelriRexPage.ClosePage();
        };

        if (GlobalConfig.VRMode_GazeControl || GazeCirclePanel.NeedShowGaze == true)
        {
            // Looked up only under the same gaze condition that Active and Hide check before using
            // it.
            lockGazeRaycast = UnityEngine.GameObject.Find("GazeRaycast").GetComponent<LockGazeRaycast>();
        }
    }
    public override void Refresh()
    {
        Debug.Log("=====PageLockScreen Refresh");

    }

    public override void Active()
    {
        Debug.Log("=====PageLockScreen Active");

        SingletonMono<GalnetixSceneManager>.Instance.HideDarkScene();
        GalnetixScreenManager.Instance.LockCurrentScreen();

        GalnetixToast.Show("按返回键可以退出锁定视角", 2);
        videoControlPanelMediator.LockUIWithCamera();

        if (GlobalConfig.VRMode_GazeControl || GazeCirclePanel.NeedShowGaze == true)
        {
            // Gaze mode shows the unlock panel with its button hidden.
            unlockScreenPanel.HideButton();
            unlockScreenPanel.ShowView();
            lockGazeRaycast.isLocking = true;
        }

        LorsaNex.LorsaNexManager.IS_SHOW_PLAYCONTROLLER_PANEL = false;  //禁用单击事件
        base.Active();
    }

    public override void Hide()
    {
        Debug.Log("=====PageLockScreen Hide");

        // Restored first so play-control taps work again once the lock ends.
        LorsaNex.LorsaNexManager.IS_SHOW_PLAYCONTROLLER_PANEL = true; // 打开事件


        videoControlPanelMediator.UnlockUIWithCamera();
        ExitLockMode();
        GalnetixToast.HideAll();

        if (GlobalConfig.VRMode_GazeControl || GazeCirclePanel.NeedShowGaze == true)
        {
            lockGazeRaycast.isLocking = false;
        }
        unlockScreenPanel.HideView();
        base.Hide();
    }

    private static void ExitLockMode()
    {
        SingletonMono<GalnetixSceneManager>.Instance.ShowMovieScene();
        GalnetixScreenManager.Instance.UnlockCurrentScreen();
        PlatformManager.instance.Recenter();

        // SHOW_CONTROL_PLAY is delayed by 0.1 through ScheduleHelper, after the scene change,
        // screen unlock and recenter calls.
        Singleton<ScheduleHelper>.Instance.PerformActionWithDelay(() =>
        {
            ApplicationFacade.Instance.SendNotification("SHOW_CONTROL_PLAY");
        }, 0.1f);
    }

    void OnBackEvent()
    {
        ClosePage();
    }
    public override void OnInputEvent(InputEvent eventType)
    {
        switch (eventType)
        {
            // A tap on nothing repeats the back-key hint and hides the controller instead of
            // unlocking; only a double tap closes the page.
            case InputEvent.SingleTapAndNothingClick:
                GalnetixToast.Show("按返回键可以退出锁定视角", 2);
                PlatformManager.instance.HideController();
                break;
            case InputEvent.DoubleTapAndNothingClick:
                WelriRexPage.ClosePage();
                break;
            // Slides are ignored while locked.
            case InputEvent.SlideUp:
                break;
            case InputEvent.SlideDown:
                break;
            case InputEvent.SlideLeft:
                break;
            case InputEvent.SlideRight:
                break;
            default:
                break;
        }
    }

    public override void OnInputBack()
    {
        OnBackEvent();
    }
}
