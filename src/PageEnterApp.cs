/*
 * Entry page that, on its first Refresh, asks the app to start from the launch intent and
 * afterwards only reopens the main tab; while active it hides the main scene and the controller.
 */
using UnityEngine;
using WelriRex;

public class PageEnterApp : WelriRexPage
{
    public PageEnterApp() : base(UIType.Normal, UIMode.HideOther)
    {

    }
    private bool _isFirstRefresh = true;

    public override void Init()
    {
    }

    public override void Refresh()
    {
        // 检查意图是否有数据，如果有的话决定是直接跳转到子模块或者跳转首屏
        if (_isFirstRefresh)
        {
            ApplicationFacade.Instance.SendNotification("INIT_APP_WITH_INTENT");
        }
        else
        {
            ApplicationFacade.Instance.SendNotification("SHOW_MAIN_TAB");
        }
        // Cleared after either branch, so only the very first Refresh sends INIT_APP_WITH_INTENT.
        _isFirstRefresh = false;
    }

    public override void Active()
    {
        GalnetixScreenFadeOut.HideMainScene();
        base.Active();
        PlatformManager.instance.HideController();
    }

    public override void Hide()
    {
        GalnetixScreenFadeOut.ShowMainScene();
        base.Hide();
    }

    public override void OnInputBack()
    {
    }
}
