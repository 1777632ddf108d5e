/*
 * Logout confirmation page built from the LogoutPanel prefab. Cancel closes it; confirming logs
 * the user out, sends USER_LOGOUT and then closes it; back also closes it.
 */
using System;
using UnityEngine;
using WelriRex;

public class PageLogout : WelriRexPage
{
    LogoutPanel View;

    public PageLogout() : base(UIType.Normal, UIMode.NeedBack)
    {

    }

    public override void Init()
    {
        Debug.Log("=====PageLogout Init");
        // The prefab is instantiated on each Init call, and the LogoutPanel component is taken
        // from its children.
        var obj = UnityEngine.Object.Instantiate(ResManager.Load("UI/LogoutPanel") as GameObject);
        View = obj.GetComponentInChildren<LogoutPanel>();
        View.OnCancel += OnBackEvent;
        // Logout runs before USER_LOGOUT is sent, so listeners get the notification after the user
        // manager's logout call.
        View.OnLogout += () =>
        {
            GalnetixUserManager.Instance.Logout();
            ApplicationFacade.Instance.SendNotification("USER_LOGOUT");
            OnBackEvent();
        };
    }

    public override void Refresh()
    {
        Debug.Log("=====PageLogout Refresh");
    }

    public override void Active()
    {
        Debug.Log("=====PageLogout Active");
        View.Show();
        base.Active();
    }

    public override void Hide()
    {
        Debug.Log("=====PageLogout Hide");
        View.Hide();
        base.Hide();
    }


    void OnBackEvent()
    {
        ClosePage();
    }

    public override void OnInputBack()
    {
        OnBackEvent();
    }
}
