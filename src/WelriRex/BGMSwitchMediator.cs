/*
 * Controls the background-music switch panel through two notifications. ACTIVE_BGMBUTTON shows the
 * panel and its switch. HIDE_BGMBUTTON hides only the switch and leaves the panel visible. The
 * panel is hidden as soon as the mediator is registered, and nothing shows until ACTIVE_BGMBUTTON
 * arrives.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace WelriRex
{
    public class BGMSwitchMediator : Mediator, IMediator
    {
        new public const string NAME = "BGMSwitchMediator";
        BGMSwitchPanel _bgmSwitchPanel;

        public BGMSwitchMediator(BGMSwitchPanel localAndHistoryView) : base(NAME, localAndHistoryView)
        {
            _bgmSwitchPanel = localAndHistoryView;
        }

        BGMSwitchPanel ViewBGMSwitchPanel
        {
            get
            {
                return _bgmSwitchPanel;
            }
        }

        public void ShowView()
        {
            ViewBGMSwitchPanel.Show();
        }

        public void HideView()
        {
            ViewBGMSwitchPanel.Hide();
        }

        public override void OnRegister()
        {
            base.OnRegister();
            // The switch open and close events get empty handlers here, so this mediator does
            // nothing when they fire.
            ViewBGMSwitchPanel.OnSwitchOpen += () =>
            {
            };
            ViewBGMSwitchPanel.OnSwitchClose += () =>
            {
            };
            HideView();
        }

        public override IEnumerable<string> ListNotificationInterests
        {
            get
            {
                IList<string> notes = new List<string>();
                notes.Add("ACTIVE_BGMBUTTON");
                notes.Add("HIDE_BGMBUTTON");
                return notes;
            }
        }


        public override void HandleNotification(INotification note)
        {
            switch (note.Name)
            {
                case "ACTIVE_BGMBUTTON":
                    ShowView();
                    // The panel is shown before its switch, so a switch hidden earlier by
                    // HIDE_BGMBUTTON comes back together with the panel.
                    ViewBGMSwitchPanel.ShowSwitch();
                    break;
                case "HIDE_BGMBUTTON":
                    ViewBGMSwitchPanel.HideSwitch();
                    break;
                default:                    
                    // Names outside the two listed interests only arrive here if delivered
                    // directly, and they are logged as errors.
                    Debug.LogError("UserProfileMediator.HandleNotification no case " + note.Name);
                    break;
            }
        }
    }
}
