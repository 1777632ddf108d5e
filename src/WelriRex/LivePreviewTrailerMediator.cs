/*
 * Runs the live preview trailer, following the same flow as the poster mediator. refreshPanel also
 * makes the item PagePlayVideo's entry item and sends START_PLAY_VIDEO with it. It then rewires
 * the shared info and countdown mediators to the trailer's sub-panels and links the info panel's
 * gaze-out to OnRayLeaveInfoPanel. At countdown end, the live status is requested. Any status
 * other than not-ready swaps to the play page, not-ready retries after 10, and a failure retries
 * after 1 while an item is held. The video control mediator's back button leads to OnPanelExit.
 */
using System;
using System.Collections.Generic;
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

namespace WelriRex
{
    public class LivePreviewTrailerMediator : Mediator
    {
        public const string NAME = "LivePreviewTrailerMediator";

        #region Constructor

        public LivePreviewTrailerMediator(object ViewComponent,string name) : base(name, ViewComponent)
        {
            RegisterCallbacks();
        }
        #endregion

        #region Properties + Fields

        private LivePreviewCountDownMediator _countDownMediator;
        private LivePreviewInfoMediator _infoMediator;
        private VideoControlPanelMediator _videoPlayMediator;

        LivePreviewCountDownMediator countDownMediator
        {
            get
            {
                if (_countDownMediator == null)
                {
                    // Like the info mediator below, this is looked up from
                    // ApplicationFacade.Instance on first use and cached once found.
                    _countDownMediator = ApplicationFacade.Instance.RetrieveMediator(LivePreviewCountDownMediator.NAME) as LivePreviewCountDownMediator;
                }
                return _countDownMediator;
            }
        }
        LivePreviewInfoMediator infoMediator
        {
            get
            {
                if (_infoMediator == null)
                {
                    _infoMediator = ApplicationFacade.Instance.RetrieveMediator(LivePreviewInfoMediator.NAME) as LivePreviewInfoMediator;
                }
                return _infoMediator;
            }
        }
        VideoControlPanelMediator videoPlayMediator
        {
            get
            {
                if (_videoPlayMediator == null)
                {
                    _videoPlayMediator = ApplicationFacade.Instance.RetrieveMediator(VideoControlPanelMediator.NAME) as VideoControlPanelMediator;
                    // ExitPanel is attached only when the lookup first succeeds and is cached, so
                    // it is added once for that instance.
                    _videoPlayMediator.OnBtnBack += ExitPanel;
                }
                return _videoPlayMediator;
            }
        }

        private LivePreviewTrailerPanel View
        {
            get { return (LivePreviewTrailerPanel)ViewComponent; }
        }
        private ContentItemVO _currentVideoVO;
        #endregion
        #region Notification

        private void RegisterCallbacks()
        {
            View.MainBtnClickCallback += ShowPlayVideoControlPanel;
        }
        public Action OnPanelExit;

        public Action OnRayLeaveInfoPanel;

        public void refreshPanel(ContentItemVO refreshData)
        {
            _currentVideoVO = refreshData;
            // Storing the item as entryContentItemVO makes it the one LiveDetailsMediator checks
            // on SHOW_CONTROL_PLAY, and START_PLAY_VIDEO carries the same item.
            PagePlayVideo.entryContentItemVO = refreshData;
            ApplicationFacade.Instance.SendNotification(GalnetixNote.START_PLAY_VIDEO, refreshData);
            infoMediator.ViewComponent = View.getInfoPanel();
            infoMediator.RegisterCallbacks();
            // Only the trailer sets this hook, so a gaze-out on the shared info panel reaches
            // OnRayLeaveInfoPanel through OnRayLeavesDescArea.
            infoMediator.OnGazeOutDescArea = OnRayLeavesDescArea;
            infoMediator.refreshPanel(refreshData);

            countDownMediator.ViewComponent = View.getCountDownPanel();
            countDownMediator.ReassignPanelCallbacks();
            // This replaces the poster's finish callback, so the trailer handles the next
            // countdown end.
            countDownMediator.CountDownFinishCallback = TryUpdateVideoContent;
            countDownMediator.refreshPanel(refreshData.beginTime);
        }

        private void ShowPlayVideoControlPanel()
        {
        }

        private void OnRayLeavesDescArea()
        {
            if (OnRayLeaveInfoPanel != null)
            {
                OnRayLeaveInfoPanel();
            }
        }
        
        private void ExitPanel()
        {
            if (OnPanelExit != null)
            {
                OnPanelExit();
            }
        }

        #endregion

        #region NotificationInterests
        public override void OnRegister()
        {
            base.OnRegister();
            // The trailer starts hidden once registered, which also hides and clears the shared
            // sub-mediators.
            HideView();
        }
        public override IEnumerable<string> ListNotificationInterests
        {
            get
            {
                var list = new List<string>();
                return list;
            }
        }

        public override void HandleNotification(INotification note)
        {
        }
        #endregion
        #region Interface
        public void ShowView()
        {
            countDownMediator.ShowView();
            infoMediator.ShowView();
            View.Show();
        }

        public void HideView()
        {
            countDownMediator.HideView();
            infoMediator.HideView();
            // Clearing the item makes any status response still in flight do nothing, because both
            // handlers check for null.
            _currentVideoVO = null;
            View.Hide();
        }
        #endregion

        #region tryRefreshCurrentVideoContent

        private void OnVideoContentRefreshSuccess(string info)
        {
            // The server text is decrypted with DesDecryptFromServer before LitJson maps it to
            // LiveStatusInfo.
            string stirng = HttpAPIManager.DesDecryptFromServer(info);
            LiveStatusInfo result = JsonMapper.ToObject<LiveStatusInfo>(stirng);
            if (result != null && result.result != null && _currentVideoVO != null)
            {
                if (result.result.liveStatus != ContentItemVO.LIVE_NOT_READY)
                {
                    _currentVideoVO.data.liveStatus = result.result.liveStatus;
                    // videoID is read before ExchangePage, so the entryVideoId set afterwards does
                    // not depend on the item after the page change.
                    var entryId = _currentVideoVO.videoID;
                    WelriRexIntent intent = new WelriRexIntent();
                    intent.PutData("data", _currentVideoVO);
                    WelriRexPage.ExchangePage<PagePlayVideo>(intent);
                    PagePlayVideo.entryVideoId = entryId;
                }
                else
                {
                    countDownMediator.RetriggerCountDownFinishEvent(10);//到点刷新10s以后重试

                }
            }
        }

        /// <summary>
        /// A failed request retries one unit later, but only while refreshPanel's item has not been
        /// cleared by HideView.
        /// </summary>
        private void OnVideoContentRefreshFail(string error)
        {
            //接口请求失败，继续请求
            // Not after HideView has cleared the item: hiding drops the pending retrigger too.
            if (_currentVideoVO != null)
                countDownMediator.RetriggerCountDownFinishEvent(1);
        }

        /// <summary>
        /// This runs on each countdown finish or retrigger. It sends the item's videoID and
        /// liveStatus as text, plus "1".
        /// </summary>
        void TryUpdateVideoContent()
        {
            //liveId			String	是			接口3返回数据的videoId
            //liveState			String	是			接口3返回数据的liveStatus
            HttpAPIManager.GetLiveStatus(_currentVideoVO.videoID, _currentVideoVO.liveStatus.ToString(), "1", OnVideoContentRefreshSuccess,
                OnVideoContentRefreshFail);
        }


        #endregion
    }
}
