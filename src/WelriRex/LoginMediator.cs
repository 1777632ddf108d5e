/*
 * Drives the login panel. A login click passes the passport, password and captcha fields to
 * GalnetixUserManager, with LoginSuccess and LoginFail as the callbacks. A success with code 1 and
 * a user object sends USER_LOGIN and closes the page; a failure may show a new captcha and always
 * shows a toast. Closing calls OnPageBack and sends LOGIN_VIEW_CLOSE, but only if OnPageBack has a
 * subscriber.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace WelriRex
{
    /// <summary>
    /// 登录界面
    /// </summary>
    public class LoginMediator : Mediator
    {
        public new const string NAME = "LoginMediator";
        public Action OnPageBack;

        private LoginPanel _loginPanel;

        public LoginMediator(LoginPanel loginPanel) : base(NAME, loginPanel)
        {
        }

        private LoginPanel ViewLoginPanel
        {
            // The panel is reached by casting ViewComponent, which is the LoginPanel given to the
            // constructor.
            get { return (LoginPanel)ViewComponent; }
        }


        public void ShowView()
        {
            ViewLoginPanel.Show();
        }

        public void HideView()
        {
            ViewLoginPanel.Hide();
        }

        public override void OnRegister()
        {
            base.OnRegister();
            // The panel's events are hooked on registration, and the panel then starts hidden.
            ViewLoginPanel.OnLoginClick += OnLoginClick;
            ViewLoginPanel.OnPageClose += OnPageClose;
            ViewLoginPanel.Hide();
        }

        #region 登陆方法

        public void LoginSuccess(int code, UserObject userInfo)
        {
            // Any other code, or a null user, does nothing: no notification is sent and the page
            // stays open.
            if (code == 1 && userInfo != null)
            {
                SendNotification("USER_LOGIN", userInfo);
                OnPageClose();
            }
        }

        public void LoginFail(int code, string msg, string captchaKey = null, string captchaData = null)
        {
            // The captcha is replaced only for code 2005 when both the captcha data and the key
            // are non-empty.
            if (code == 2005 &&
                !string.IsNullOrEmpty(captchaData) && !string.IsNullOrEmpty(captchaKey))
            {
                ViewLoginPanel.setCode(captchaData, captchaKey);
            }
            // Every failure shows the message for 2 seconds, whether or not a captcha was set.
            GalnetixToast.Show(msg, 2f);
        }

        #endregion

        #region 回调方法

        private void OnLoginClick(string passport, string password, string captchaCode, string captchaKey)
        {
            GalnetixUserManager.Instance.Login(passport, password, captchaCode, captchaKey, LoginSuccess, LoginFail);
        }


        #endregion


        #region override

        public override IEnumerable<string> ListNotificationInterests
        {
            get
            {
                // The interest list is empty, so HandleNotification only has its logging default.
                IList<string> InterestList = new List<string>();
                return InterestList;
            }
        }

        public override void HandleNotification(INotification note)
        {
            switch (note.Name)
            {
                default:
                    UnityEngine.Debug.LogError("LoginMediator.HandleNotification no case " + note.Name);
                    break;
            }
        }

        /// <summary>
        /// 闲处按钮 回调
        /// </summary>
        private void OnPageClose()
        {
            // Without an OnPageBack subscriber, closing does nothing at all, and LOGIN_VIEW_CLOSE
            // is not sent either.
            if (OnPageBack != null)
            {
                OnPageBack();
                SendNotification("LOGIN_VIEW_CLOSE");
            }
        }

        #endregion
    }
}
