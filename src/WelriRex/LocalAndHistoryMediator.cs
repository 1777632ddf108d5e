/*
 * Drives an entry panel with three buttons that open the history page, the local video page and
 * the search page. The panel is hidden when the mediator is registered and is shown or hidden only
 * through ShowView and HideView. The mediator lists no notification interests.
 */
namespace WelriRex
{
    using System;
    using System.Collections.Generic;
    using PureMVC.Interfaces;
    using PureMVC.Patterns;


    public class LocalAndHistoryMediator : Mediator
    {
        public new const string NAME = "LocalAndHistoryMediator";
        public Action OnPageBack;

        private LocalAndHistoryPanel _localAndHistoryPanel;
        private IList<ContentItemVO> LocalVideos;

        public LocalAndHistoryMediator(LocalAndHistoryPanel localAndHistoryView) : base(
                NAME, localAndHistoryView)
        {
            _localAndHistoryPanel = localAndHistoryView;
        }

        private LocalAndHistoryPanel ViewLocalAndHistoryPanel
        {
            get { return _localAndHistoryPanel; }
        }


        public void ShowView()
        {
            ViewLocalAndHistoryPanel.Show();
        }

        public void HideView()
        {
            ViewLocalAndHistoryPanel.Hide();
        }

        public override void OnRegister()
        {
            base.OnRegister();

            // The handlers are attached at registration; each one only opens its page through
            // WelriRexPage.ShowPage.
            ViewLocalAndHistoryPanel.OnHistoryClick += () => { WelriRexPage.ShowPage<PageHistoryVideo>(); };
            ViewLocalAndHistoryPanel.OnLocalVideosClick += () => { WelriRexPage.ShowPage<PageLocalVideo>(); };
            ViewLocalAndHistoryPanel.OnSearchClick += () => { WelriRexPage.ShowPage<PageSearch>(); };
            // The panel starts hidden until ShowView is called.
            HideView();
        }
    }
}
