/*
 * Fills the live preview info panel with a ContentItemVO's title, begin time, place and intro.
 * Sliding input scrolls the description only while the gaze is inside it. On gaze-out, the flag is
 * cleared and OnGazeOutDescArea runs, which the trailer mediator sets.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.UI;
using GalnetixNotes = GalnetixNote;

namespace WelriRex
{
    public class LivePreviewInfoMediator : Mediator
    {
        public const string NAME = "LivePreviewInfoMediator";
        public Action OnGazeOutDescArea;
        bool _isReactScrollAction = false;

        public LivePreviewInfoMediator(LivePreviewInfoPanel ViewComponent ,string name) : base(name, ViewComponent)
        {
            RegisterCallbacks();
        }

        private LivePreviewInfoPanel View
        {
            // The view is cast from ViewComponent on each access, so the sub-panel a poster or
            // trailer assigns takes effect at once.
            get { return (LivePreviewInfoPanel)ViewComponent; }
        }

        /// <summary>
        /// This must run again after ViewComponent is replaced, as the poster and trailer mediators
        /// do, because the gaze hooks are set on the panel instance.
        /// </summary>
        public void RegisterCallbacks()
        {
            View.GazeInDescAreaCallback = GazeInDescArea;
            View.GazeOutDescAreaCallback = GazeOutDescArea;
        }

        public void refreshPanel(ContentItemVO refreshData)
        {
            View.updateTitle(refreshData.videoTitle);
            View.updateTime(refreshData.beginTime);
            View.updateLocation(refreshData.place);
            View.updateDesc(refreshData.intro);
        }

        private void GazeInDescArea() { 
            _isReactScrollAction = true; 
        }

        private void GazeOutDescArea() { 
            // The flag is cleared before the outside hook runs, so scrolling has stopped by the
            // time the hook is called.
            _isReactScrollAction = false;
            if (OnGazeOutDescArea != null)
            {
                OnGazeOutDescArea();
            }
        }

        public override IEnumerable<string> ListNotificationInterests
        {
            get
            {
                return new List<string>
                {
                    GalnetixNotes.INPUT_SLIDING_UP,
                    GalnetixNotes.INPUT_SLIDING_DOWN,
                };
            }
        }

        public override void HandleNotification(INotification note)
        {
            switch (note.Name)
            {
                case GalnetixNotes.INPUT_SLIDING_UP:
                    if (_isReactScrollAction)
                    {
                        View.scrollUp();
                    }
                    break;
                case GalnetixNotes.INPUT_SLIDING_DOWN:
                    if (_isReactScrollAction)
                    {
                        View.scrollDown();
                    }
                    break;
                default:
                	break;
            }
        }

        public void ShowView()
        {
            View.Show();
        }

        public void HideView()
        {
            View.Hide();
        }
    }
}
