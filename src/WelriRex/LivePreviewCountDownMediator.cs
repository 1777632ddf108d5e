/*
 * Wraps the live preview countdown panel. It forwards the time text and retrigger requests to the
 * panel, and relays the panel's finish event to CountDownFinishCallback, which the poster and
 * trailer mediators set. It listens to no notifications.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.UI;

namespace WelriRex
{
    public class LivePreviewCountDownMediator : Mediator
    {
        public const string NAME = "LivePreviewCountDownMediator";
        public Action CountDownFinishCallback;

        public LivePreviewCountDownMediator(LivePreviewCountDownPanel ViewComponent,string name) : base(name, ViewComponent)
        {
            ReassignPanelCallbacks();
        }

        private LivePreviewCountDownPanel View
        {
            // The view is cast from ViewComponent on each access, so when an owner swaps in its
            // own panel, that panel is used at once.
            get { return (LivePreviewCountDownPanel)ViewComponent; }
        }

        public void ReassignPanelCallbacks()
        {
            // The owners call this again after replacing ViewComponent, because the finish hook
            // lives on the panel instance.
            View.CountDownFinishCallback = OnCountDownFinish;
        }

        public void refreshPanel(string timeStr)
        {
            View.updateCountDown(timeStr);
        }

        public override IEnumerable<string> ListNotificationInterests
        {
            get
            {
                List<string> list = new List<string>();
                return list;
            }
        }

        public override void HandleNotification(INotification note)
        {
        }

        public void ShowView()
        {
            View.Show();
        }

        public void HideView()
        {
            View.Hide();
        }

        public void RetriggerCountDownFinishEvent(float delayTime)
        {
            // The delay is passed as given. The poster and trailer mediators use 10 after a
            // not-ready status and 1 after a failed request.
            View.RetriggerCountDownFinishCallbackWithDelay(delayTime);
        }

        private void OnCountDownFinish()
        {
            if (CountDownFinishCallback != null)
            {
                CountDownFinishCallback();
            }
        }
    }
}
