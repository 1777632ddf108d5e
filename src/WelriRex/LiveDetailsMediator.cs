/*
 * Controls the live details panel shown during playback. On SHOW_CONTROL_PLAY it shows the panel
 * only if the panel's canShow flag is set and the entry item is live or in playback; otherwise it
 * hides it. Either hide note hides it, and UPDATE_PANEL_LIVE_DETAILS fills it from a
 * ContentItemVO. Sliding input scrolls the description only while the gaze is inside it, tracked
 * by a flag the panel's gaze callbacks set.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using GalnetixNotes = GalnetixNote;

namespace WelriRex
{
    public class LiveDetailsMediator : Mediator
    {
        public const string NAME = "LiveDetailsMediator";

        public LiveDetailsMediator(LiveDetailsPanel tidbitsDetailsPanel,string name) : base(NAME, tidbitsDetailsPanel)
        {
            // The view is kept and its gaze callbacks are set during construction, so the scroll
            // flag follows the panel from the start.
            _liveDetailsPanel = tidbitsDetailsPanel;
            RegisterCallbacks();
        }

        /// <summary>
        /// This is true between a gaze-in and a gaze-out on the description area, and sliding input
        /// only scrolls while it is true.
        /// </summary>
        private bool _isReactScrollAction = false;
        private LiveDetailsPanel _liveDetailsPanel;
        private LiveDetailsPanel ViewLiveDetailsPanel
        {
            get { return _liveDetailsPanel; }
        }

        private void GazeInDescArea() { _isReactScrollAction = true; }
        private void GazeOutDescArea() { _isReactScrollAction = false; }
        /// <summary>
        /// The callbacks are assigned with =, so calling this again replaces them rather than
        /// adding duplicates.
        /// </summary>
        public void RegisterCallbacks()
        {
            ViewLiveDetailsPanel.GazeInDescAreaCallback = GazeInDescArea;
            ViewLiveDetailsPanel.GazeOutDescAreaCallback = GazeOutDescArea;
        }

        public void ShowView()
        {
            ViewLiveDetailsPanel.ShowView();
        }

        public void HideView()
        {
            ViewLiveDetailsPanel.HideView();
        }
        /// <summary>
        /// After this, every SHOW_CONTROL_PLAY hides the panel, and nothing in this class sets
        /// canShow back to true.
        /// </summary>
        public void SetCanNotShow()
        {
            ViewLiveDetailsPanel.canShow = false;
        }
        public override IEnumerable<string> ListNotificationInterests
        {
            get
            {
                return new List<string>
                {
                    GalnetixNotes.HIDE_PANEL_VIDEO_SELECTION,
                    GalnetixNotes.UPDATE_PANEL_LIVE_DETAILS,
                    GalnetixNotes.SHOW_CONTROL_PLAY,
                    GalnetixNotes.HIDE_CONTROL_PLAY,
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
                        ViewLiveDetailsPanel.scrollUp();
                    }
                    break;
                case GalnetixNotes.INPUT_SLIDING_DOWN:
                    if (_isReactScrollAction)
                    {
                        ViewLiveDetailsPanel.scrollDown();
                    }
                    break;
                case GalnetixNotes.HIDE_PANEL_VIDEO_SELECTION:
                {
                    HideView();
                }
                    break;
                case GalnetixNotes.SHOW_CONTROL_PLAY:
                    // For example, with canShow true and the entry item in LIVE_PLAYBACK the panel
                    // shows, but with a LIVE_NOT_READY item it hides.
                    if (ViewLiveDetailsPanel.canShow && NeedShowForCurrentLiveCategory())
                    {
                        ShowView();
                    }
                    else
                    {
                        HideView();
                    }
                    break;
                case GalnetixNotes.HIDE_CONTROL_PLAY:
                {
                    HideView();
                }
                    break;
                case GalnetixNotes.UPDATE_PANEL_LIVE_DETAILS:
                {
                    // The body is cast with as, so any other body type passes null to
                    // UpdateLiveDetails.
                    var vo = note.Body as ContentItemVO;
                    ViewLiveDetailsPanel.UpdateLiveDetails(vo);
                }
                    break;
            }
        }

        private bool NeedShowForCurrentLiveCategory()
        {
            // This reads the item LiveMediator and the trailer mediator store as
            // PagePlayVideo.entryContentItemVO. Only the playback and playing statuses return
            // true.
            int liveStatus = (int) PagePlayVideo.entryContentItemVO.liveStatus;
            if (liveStatus == ContentItemVO.LIVE_PLAYBACK || liveStatus == ContentItemVO.LIVE_PLAYING)
            {
                return true;
            }

            return false;
        }
    }
}
