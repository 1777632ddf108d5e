/*
 * Registers under the fixed NAME and turns the GAZE_SHOW and GAZE_HIDE notifications into loading
 * or unloading the gaze circle on its panel.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;
using Notification = GalnetixNote;

namespace WelriRex
{
    public class GazeCircleMediator : Mediator, IMediator
    {
        public new const string NAME = "GazeCircleMediator";

        private GazeCirclePanel _gazeCirclePanel;

        /// <summary>
        /// The base always receives NAME, and the view is also kept in a typed field for direct
        /// access.
        /// </summary>
        public GazeCircleMediator(GazeCirclePanel panel, string name) : base(NAME, panel)
        {
            _gazeCirclePanel = panel;
        }

        private GazeCirclePanel ViewGazeCirclePanel
        {
            get
            {
                return _gazeCirclePanel;
            }
        }

        public override IEnumerable<string> ListNotificationInterests
        {
            get
            {
                return new List<string> { Notification.GAZE_SHOW, Notification.GAZE_HIDE };
            }
        }
        public override void HandleNotification(INotification note)
        {
            // Any other notification name falls through the switch with no action and no log.
            switch (note.Name)
            {
                case Notification.GAZE_SHOW:
                    ViewGazeCirclePanel.LoadGazeCircle();
                    break;
                case Notification.GAZE_HIDE:
                    ViewGazeCirclePanel.UnloadGazeCircle();
                    break;
            }
        }
    }
}
