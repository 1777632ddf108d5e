/*
 * Back-navigable login page: Init hooks the login mediator's back event to close the page, Active
 * and Hide show and hide its view, and the back key closes the page the same way.
 */
using UnityEngine;
using LorsaNex;
using WelriRex;

public class PageLogin : WelriRexPage
{
    LoginMediator loginPanel;
    public PageLogin() : base(UIType.Normal, UIMode.NeedBack)
    {

    }

    public override void Init()
    {
        Debug.Log("=====PageLogin Init");
        loginPanel = (LoginMediator)ApplicationFacade.Instance.RetrieveMediator("LoginMediator");
        // Attached once in Init, not on each activation.
        loginPanel.OnPageBack += OnBackEvent;
    }

    public override void Refresh()
    {
        Debug.Log("=====PageLogin Refresh");
    }

    public override void Active()
    {
        Debug.Log("=====PageLogin Active");
        loginPanel.ShowView();
        base.Active();
    }

    public override void Hide()
    {
        Debug.Log("=====PageLogin Hide");
        loginPanel.HideView();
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
