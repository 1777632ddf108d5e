/*
 * Drives a two-button confirmation panel through PureMVC notifications. POP_CONFIRM_TOAST carries
 * a ConfirmToastMediatorMessageVO whose text is shown on the panel and whose callbacks are kept
 * for the next click. The panel's confirm or cancel event runs the matching callback, then hides
 * the panel. HIDE_CONFIRM_TOAST closes the panel without running any callback, and registration
 * starts it hidden.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;
using System;

namespace WelriRex
{
    public class ConfirmToastMediatorMessageVO
    {
        public Action confirmCallback;
        public Action cancelCallback;
        public string text;

        /// <summary>
        /// Either callback may be null and the text defaults to empty; the click handlers skip a
        /// null callback.
        /// </summary>
        public ConfirmToastMediatorMessageVO(Action onConfirm, Action onCancel = null, string words = "")
        {
            this.confirmCallback = onConfirm;
            this.cancelCallback = onCancel;
            this.text = words;
        }
    }

    public class ConfirmToastMediator : Mediator
    {
        /// <summary>
        /// Replaced by each POP_CONFIRM_TOAST body. The as cast gives null for a body of another
        /// type, and then clicks only hide the panel.
        /// </summary>
        protected ConfirmToastMediatorMessageVO _clickCallFuncs;

        public ConfirmToastMediator(TwoConfirmationPanel ViewComponent, string name) : base(name, ViewComponent)
        {
            View.OnCancle += ConfirmToastPanel_OnCancel;
            View.OnConfirm += ConfirmToastPanel_OnConfirm;
        }

        /// <summary>
        /// Reports the view's isActiveAndEnabled, so an inactive parent also counts as not shown.
        /// </summary>
        public bool isShown { get { return View.isActiveAndEnabled; } }

        private TwoConfirmationPanel View { get { return (TwoConfirmationPanel)ViewComponent; } }

        void ConfirmToastPanel_OnCancel()
        {
            // The callback runs first, and the panel is hidden afterwards whatever the callback
            // did.
            if (_clickCallFuncs != null && _clickCallFuncs.cancelCallback != null)
            {
                _clickCallFuncs.cancelCallback();
            }
            HideView();
        }

        void ConfirmToastPanel_OnConfirm()
        {
            if (_clickCallFuncs != null && _clickCallFuncs.confirmCallback != null)
            {
                _clickCallFuncs.confirmCallback();
            }
            HideView();
        }

        public override void OnRegister()
        {
            base.OnRegister();
            // Hides the panel at registration so it stays closed until a POP_CONFIRM_TOAST
            // arrives.
            HideView();
        }

        public override IEnumerable<string> ListNotificationInterests
        {
            get
            {
                return new List<string> { GalnetixNote.POP_CONFIRM_TOAST, GalnetixNote.HIDE_CONFIRM_TOAST };
            }
        }
        public override void HandleNotification(INotification note)
        {
            switch (note.Name)
            {
                case GalnetixNote.POP_CONFIRM_TOAST:
                    _clickCallFuncs = note.Body as ConfirmToastMediatorMessageVO;
                    ShowView();
                    break;
                case GalnetixNote.HIDE_CONFIRM_TOAST:
                    HideView();
                    break;
                default:
                    // Only the two names listed in ListNotificationInterests are expected, so any
                    // other name is logged as an error.
                    Debug.LogError("ConfirmToastMediator.HandleNotification no case " + note.Name);
                    break;
            }
        }

        private void ShowView()
        {
            View.UpdateDisplayText(_clickCallFuncs.text);
            View.Show();
        }

        private void HideView()
        {
            View.Hide();
        }
    }
}
