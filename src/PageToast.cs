/*
 * Pop-up toast page built from the Toast prefab. Hide also hides the toast itself, and back is
 * ignored, leaving the pop-up in place.
 */
using UnityEngine;
using WelriRex;

public class PageToast : WelriRexPage
{
    GalnetixToast View;

    /// <summary>
    /// PopUp with NoNeedBack, unlike the Normal pages.
    /// </summary>
    public PageToast() : base(UIType.PopUp, UIMode.NoNeedBack)
    {

    }

    public override void Init()
    {
        var obj = UnityEngine.Object.Instantiate(ResManager.Load("UI/Toast") as GameObject);
        View = obj.GetComponentInChildren<GalnetixToast>();

    }

    public override void Refresh()
    {
    }

    public override void Active()
    {
        base.Active();
    }

    public override void Hide()
    {
        View.HideToast();
        base.Hide();
    }

    public override void OnInputBack()
    {
    }
}
