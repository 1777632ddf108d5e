/*
 * Hosts the live-house waiting room. Hide calls the panel mediator's OnBack before the base hide.
 */
using UnityEngine;
using UnityEngine.UI;
using PureMVC.Interfaces;
using WelriRex;

public class PageWaitingRoom : WelriRexPage
{
    private WaitingRoomPanelMediator WaitingRoomPanel;

    public PageWaitingRoom() : base(UIType.Normal, UIMode.HideOther)
    {
    }

    public override void Init()
    {
        WaitingRoomPanel = (WaitingRoomPanelMediator)ApplicationFacade.Instance.RetrieveMediator("WaitingRoomPanelMediator");
        WaitingRoomPanel.OnPageBack += OnInputBack;
    }

    public override void OnInputBack()
    {
        // Back closes the page and shows the home scene inside the fade callback, so both happen
        // during the fade to black.
        GalnetixScreenFadeOut.FadeBlack2Black(() =>
        {
            ClosePage();
            SingletonMono<GalnetixSceneManager>.Instance.ShowHomeScene();
        });
    }

    public override void Active()
    {
        base.Active();
    }

    public override void Hide()
    {
        WaitingRoomPanel.OnBack();
        base.Hide();
    }

    
}
