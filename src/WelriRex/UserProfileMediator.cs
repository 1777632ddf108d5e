/*
 * Binds a user profile panel to the login state through PureMVC. OnRegister subscribes to the
 * panel's click and hides the panel, so it starts hidden after registration. ShowView and HideView
 * pair the panel's visibility with notifications that show or hide a BGM button. Login, logout and
 * VIP notifications update what the panel displays, and RefreshHistory asks for the first page of
 * the current history category's cards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using LorsaNex;
using WelriRex;
using DG.Tweening;

namespace WelriRex
{
    public class UserProfileMediator : Mediator
    {
        public new const string NAME = "UserProfileMediator";

        public System.Action OnPageBack;

        private UserProfilePanel _userProfilePanel;
        public UserProfileMediator(UserProfilePanel userView)
            : base(NAME, userView)
        {
            // A typed reference is kept here, so the panel is never cast back from ViewComponent.
            _userProfilePanel = userView;
        }

        private UserProfilePanel ViewUserProfilePanel
        {
            get
            {
                return _userProfilePanel;
            }
        }

        public void ShowView()
        {
            ViewUserProfilePanel.Show();
            SendNotification("ACTIVE_BGMBUTTON");
        }

        public void HideView()
        {
            ViewUserProfilePanel.Hide();
            SendNotification("HIDE_BGMBUTTON");
        }

        public override void OnRegister()
        {
            base.OnRegister();
            // PureMVC calls OnRegister when the mediator is registered with the facade, so clicks
            // reach OnUserClick only after registration.
            ViewUserProfilePanel.OnUserClick += OnUserClick;
            ViewUserProfilePanel.Hide();
        }

        private void OnUserClick()
        {
            // A logged-in user is sent to the logout page and anyone else to the login page.
            if (GalnetixUserManager.Instance.isLogin)
            {
                //退出登录
                WelriRexPage.ShowPage<PageLogout>();
            }
            else
            {
                //打开登录页面
                WelriRexPage.ShowPage<PageLogin>();
            }
        }

        public override IEnumerable<string> ListNotificationInterests
        {
            get
            {
                return new List<string>()
                {
                    "USER_LOGIN",
                    "USER_LOGOUT",
                    "USER_VIP_IDENTIFY"
                };
            }
        }

        public override void HandleNotification(INotification note)
        {
            switch (note.Name)
            {
                case "USER_LOGIN":
                    // This is a reference cast: a null Body passes it and is then skipped by the
                    // check below, while a wrong type throws.
                    UserObject userObj = (UserObject)note.Body;
                    if (null != userObj)
                    {
                        ViewUserProfilePanel.SetUserLogin(userObj.avatar, userObj.name);
                    }
                    break;
                case "USER_LOGOUT":

                    ViewUserProfilePanel.SetUserLogout();
                    break;
                case "USER_VIP_IDENTIFY":
                    ViewUserProfilePanel.SetUserVipIdentity();
                    break;
                default:
                    // PureMVC delivers only the names listed in ListNotificationInterests, and all
                    // three have cases, so this is reached only if a name is added to that list
                    // without a matching case.
                    Debug.LogError("UserProfileMediator.HandleNotification no case " + note.Name);
                    break;
            }
        }

        /// <summary>
        /// 当点击了观看历史，改变了currentHistoryCategory以后，刷新
        /// 请使用 GalnetixDataManager.SetUseHistoryCategory();
        /// </summary>
        public void RefreshHistory()
        {
            // This call must come first, because the next line reads currentHistoryCategory. The
            // loader asks for page 1 with a fresh lock id and is sent through the global facade.
            GalnetixDataManager.SetUseHistoryCategory();
            CategoryListProxy.CategoryInfo loader = new CategoryListProxy.CategoryInfo(GalnetixDataManager.currentHistoryCategory.categoryInfo.CategoryId, 1, LockManager.Instance.GenNextLoadCardListLockId());
            ApplicationFacade.Instance.SendNotification("LOAD_CARD_LIST", loader);
        }
    }
}
