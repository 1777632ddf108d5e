/*
 * Runs the live preview poster. refreshPanel keeps the item, loads its vertical thumbnail, points
 * the shared info and countdown mediators at this poster's sub-panels and starts the countdown
 * from beginTime. When the countdown finishes, the live status is requested. Any status other than
 * not-ready swaps to the play page. Not-ready retries after 10, and a failed request retries after
 * 1 while an item is still held. HideView clears the item, which stops further retries. The
 * trailer mediator rewires the same two sub-mediators, so whichever refreshes last owns their
 * panels and finish callback.
 */
using System;
using System.Collections.Generic;
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

namespace WelriRex
{
    public class LivePreviewPosterMediator : Mediator
    {
        public const string NAME = "LivePreviewPosterMediator";

        #region Constructor
        public LivePreviewPosterMediator(object ViewComponent,string name) : base(name, ViewComponent)
        {
            RegisterCallbacks();
        }
        #endregion

        #region Properties + Fields

        private LivePreviewCountDownMediator _countDownMediator;
        private LivePreviewInfoMediator _infoMediator;

        private ContentItemVO _currentContentVO;

        /// <summary>
        /// The mediator is looked up from ApplicationFacade.Instance on first use and cached once
        /// found.
        /// </summary>
        LivePreviewCountDownMediator countDownMediator
        {
            get
            {
                if (_countDownMediator == null)
                {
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

        private LivePreviewPosterPanel View
        {
            get { return (LivePreviewPosterPanel)ViewComponent; }
        }

        /// <summary>
        /// This starts at 0, so the first thumbnail request uses id 1.
        /// </summary>
        int _imgRequestId = 0;//只有最后一次的请求生效


        #endregion
        #region Notification

        private void RegisterCallbacks()
        {
            View.OnExitCallback += ExitPanel;
        }

        public Action OnPanelExit;

        public void refreshPanel(ContentItemVO refreshData)
        {
            _currentContentVO = refreshData;
            // With an empty thumbnail, no load starts and updateImg is not called, so the panel's
            // image is not changed.
            if (!string.IsNullOrEmpty(refreshData.verticalThumbnail))
            {
                //如果有图片，那么updateimg
                _imgRequestId++;
                // Each request raises the id first. If the texture for id 3 arrives after a newer
                // call has raised it to 4, it is logged and dropped.
                SingletonMono<GalnetixImageCacheManager>.Instance.LoadImageTextureFromCache(refreshData.verticalThumbnail, _imgRequestId,
                (texture2D, requestId) =>
                {
                    if (requestId != _imgRequestId)
                    {
                        Debug.Log("===== requestId != currentLoadImageRequestId");
                        return;
                    }
                    View.updateImg(texture2D);
                });
            }
            else
            {
                //如果没有则缺省
            }
            // The shared info mediator is pointed at this poster's sub-panel, and its hooks are
            // rebound to that panel before it is filled.
            infoMediator.ViewComponent = View.getInfoPanel();
            infoMediator.RegisterCallbacks();
            infoMediator.refreshPanel(refreshData);

            countDownMediator.ViewComponent = View.getCountDownPanel();
            countDownMediator.ReassignPanelCallbacks();
            // Setting the finish callback here replaces whatever the trailer mediator set, so the
            // poster handles the next countdown end.
            countDownMediator.CountDownFinishCallback = TryUpdateVideoContent;
            countDownMediator.refreshPanel(refreshData.beginTime);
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
            // The poster starts hidden once registered, which also hides and clears the shared
            // sub-mediators.
            HideView();
        }
        public override System.Collections.Generic.IEnumerable<string> ListNotificationInterests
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
            // Clearing the item makes later status responses do nothing, because both handlers
            // check for null.
            _currentContentVO = null;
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
            if (result != null && result.result != null && _currentContentVO != null)
            {
                // For example, a returned LIVE_PLAYING status is copied into the item before it is
                // handed to PagePlayVideo, while LIVE_NOT_READY waits for another countdown end.
                if (result.result.liveStatus != ContentItemVO.LIVE_NOT_READY)
                {
                    _currentContentVO.data.liveStatus = result.result.liveStatus;
                    // videoID is read before ExchangePage, so the entryVideoId set afterwards does
                    // not depend on the item after the page change.
                    var entryId = _currentContentVO.videoID;
                    WelriRexIntent intent = new WelriRexIntent();
                    intent.PutData("data", _currentContentVO);
                    WelriRexPage.ExchangePage<PagePlayVideo>(intent);
                    PagePlayVideo.entryVideoId = entryId;
                }
                else
                {
                    countDownMediator.RetriggerCountDownFinishEvent(10);//到点刷新10s以后重试

                }
            }
        }

        private void OnVideoContentRefreshFail(string error)
        {
            //接口请求失败，继续请求
            // Not after HideView has cleared the item: hiding drops the pending retrigger too.
            if (_currentContentVO != null)
                countDownMediator.RetriggerCountDownFinishEvent(1);
        }

        /// <summary>
        /// This runs whenever the countdown panel fires its finish event, including the retriggers
        /// set by the two handlers below. It sends the item's videoID and liveStatus as text, plus
        /// "1".
        /// </summary>
        void TryUpdateVideoContent()
        {
            //liveId			String	是			接口3返回数据的videoId
            //liveState			String	是			接口3返回数据的liveStatus
            HttpAPIManager.GetLiveStatus(_currentContentVO.videoID, _currentContentVO.liveStatus.ToString(), "1", OnVideoContentRefreshSuccess,
                OnVideoContentRefreshFail);
        }

        #endregion
    }
}
