/*
 * Puts a trial-viewing prompt panel on screen when PureMVC notifications arrive and handles the
 * panel's buttons. TRYSEE_VIDEO_MESS and TRYSEE_VIDEO_END clear the shared flag
 * LorsaNexManager.IS_SHOW_PLAYCONTROLLER_PANEL, send HIDE_CONTROL_PLAY and show the panel in one
 * of two modes. Every hide path, whether from a button or HIDE_TRYSEE_MESS, sets that flag back to
 * true. The bool from TRYSEE_VIDEO_MESS is kept so that a later UPDATE_TRYSEE_POSITION can lay out
 * the panel again with the same value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using LorsaNex;
using WelriRex;
using DG.Tweening;

/// <summary>
/// Try see mess toat mediator.
/// </summary>
public class TrySeeMessToatMediator : Mediator
{
    public new const string NAME = "TrySeeMessToatMediator";

    /// <summary>
    /// Written only by TRYSEE_VIDEO_MESS and read by UpdateTryseePosition; it stays false until
    /// that notification has arrived once.
    /// </summary>
    bool IsMoive;

    /// <summary>
    /// Initializes a new instance of the <see cref="TrySeeMessToatMediator"/> class.
    /// </summary>
    /// <param name="ViewComponent">View component.</param>
    public TrySeeMessToatMediator(TrySeeMessToatPanel ViewComponent)
            : base(NAME, ViewComponent)
    {
        // The panel's button events are wired here, so they are live as soon as the mediator is
        // constructed, before any registration.
        View.onClickBtnMessHasLoginClose += OnClickBtnMessHasLoginClose;
        View.onClickBtnMessNotLoginVipLogin += OnClickBtnMessNotLoginVipLogin;
        View.onClickBtnTrySeeEndNotLoginExit += OnClickBtnTrySeeEndNotLoginExit;
    }

    //获取试看提示消息视图
    TrySeeMessToatPanel View
    {
        get
        {
            // This is a direct cast, so it throws InvalidCastException if ViewComponent is not a
            // TrySeeMessToatPanel; it runs again on every access.
            return (TrySeeMessToatPanel)ViewComponent;
        }
    }

    // 使用接口定义试看提示消息视图显示
    public bool isShown
    {
        get
        {
            return View.isActiveAndEnabled;
        }
    }


    // 开通会员跳登录,返回按钮
    void OnClickBtnMessHasLoginClose()
    {
        LorsaNexManager.IS_SHOW_PLAYCONTROLLER_PANEL = true;
        //隐藏登录视图面板
        SendNotification("LOGIN_VIEW_CLOSE");
        View.HideView();
    }

    // 未开通会员跳登录,会员登录按钮
    void OnClickBtnMessNotLoginVipLogin()
    {
        LorsaNexManager.IS_SHOW_PLAYCONTROLLER_PANEL = true;
        // The video is paused first, then the prompt is hidden, and only then does the login page
        // open on top.
        SendNotification("PAUSE_VIDEO");
        HideView();
        OnUserClick();
    }

    // 登录提示-垫片层-退出
    void OnClickBtnTrySeeEndNotLoginExit()
    {
        LorsaNexManager.IS_SHOW_PLAYCONTROLLER_PANEL = true;
        HideView();
        // The prompt is hidden before navigating home, so it does not linger over the home screen.
        LorsaNexManager.Instance.goBackHome();
    }

    /// <summary>
    /// The list notification interests.
    /// </summary>
    public override IEnumerable<string> ListNotificationInterests
    {
        get
        {
            // A new list is built on each access; these four names are the only notifications
            // HandleNotification acts on.
            IList<string> NotificationList = new List<string>();
            NotificationList.Add("TRYSEE_VIDEO_MESS");
            NotificationList.Add("TRYSEE_VIDEO_END");
            NotificationList.Add("HIDE_TRYSEE_MESS");
            NotificationList.Add("UPDATE_TRYSEE_POSITION");
            return NotificationList;
        }
    }

    /// <summary>
    /// Raises the notification event.
    /// </summary>
    /// <param name="note">Note.</param>
    public override void HandleNotification(INotification note)
    {
        switch (note.Name)
        {
            case "TRYSEE_VIDEO_MESS":
                LorsaNexManager.IS_SHOW_PLAYCONTROLLER_PANEL = false;
                // This is an unboxing cast, so Body must be a boxed bool; null or any other type
                // throws.
                bool MoviePosition = (bool)note.Body;
                this.IsMoive = MoviePosition;
                SendNotification("HIDE_CONTROL_PLAY");
                View.ShowViewTrySeeMessageHasLogin(MoviePosition);
                break;
            case "TRYSEE_VIDEO_END":
                LorsaNexManager.IS_SHOW_PLAYCONTROLLER_PANEL = false;
                // The same unboxing rule applies here: a missing or non-bool Body throws before
                // the panel is shown.
                bool isLogin = (bool)note.Body;
                SendNotification("HIDE_CONTROL_PLAY");
                View.ShowViewTrySeeEndMessageEndNotLogin(isLogin);
                break;
            case "HIDE_TRYSEE_MESS":
                LorsaNexManager.IS_SHOW_PLAYCONTROLLER_PANEL = true;
                View.HideView();
                break;
            case "UPDATE_TRYSEE_POSITION":
                // The panel is laid out again only while it is visible in the hierarchy. IsMoive
                // comes from the last TRYSEE_VIDEO_MESS, even if TRYSEE_VIDEO_END showed the
                // panel.
                if (View.gameObject.activeInHierarchy == true)
                {
                    UpdateTryseePosition();
                }
                break;
        }
    }

    // 屏幕由横屏 切换 到竖屏时 视图的位置刷新
    private void UpdateTryseePosition()
    {
        View.updateTryseePosition(this.IsMoive);
    }

    /// <summary>Shows the view.</summary>
    public void ShowView()
    {
        View.ShowView();
    }

    /// <summary>Hides the view.</summary>
    public void HideView()
    {
        View.HideView();
    }

    /// <summary>Ons the user click.</summary>
    private void OnUserClick()
    {
        WelriRexPage.ShowPage<PageLogin>();
    }
}
