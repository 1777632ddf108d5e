/*
 * Drives the paged list of wonderful clips shown on the live preview page.
 * UpdateLivePreviewWonderfulClipsData stores the entry item in a static field and asks the clips
 * proxy to load data for it. On REFRESH_LIVE_PREVIEW_WONDERFUL_CLIPS_LIST, the panel gets the
 * proxy's page counts and cards, but only when the live preview page is on top, the live category
 * is in use and the proxy holds items; otherwise the panel is hidden. Page buttons, scrollbar
 * clicks and slide inputs all end in the proxy's flipUpdateData, and stepping past either end
 * wraps around. Clicking a clip fades the screen and opens the video player on that clip.
 */
namespace WelriRex
{
    using System;
    using System.Collections.Generic;
    using PureMVC.Interfaces;
    using PureMVC.Patterns;
    using UnityEngine;

    public class LivePreviewWonderfulClipsMediator : Mediator
    {
        /// <summary>
        /// Key under which the mediator is registered with the facade.
        /// </summary>
        public const string NAME = "LivePreviewWonderfulClipsMediator";
        public Action OnPageBack;

        /// <summary>
        /// Raised when the panel reports that the ray has left it; it stays silent if nothing has
        /// subscribed.
        /// </summary>
        public Action OnRayLeavePanel;

        private LivePreviewWonderfulClipsPanel _wonderfulClipsPanel;

        /// <summary>
        /// Static, so it is shared by every instance; OnItemClick passes it to the player page as
        /// the preview item.
        /// </summary>
        public static ContentItemVO livePreviewEntryData;

        public LivePreviewWonderfulClipsMediator(LivePreviewWonderfulClipsPanel wonderfulClipsPanel, string name) : base(
                NAME, wonderfulClipsPanel)
        {
            _wonderfulClipsPanel = wonderfulClipsPanel;
            // Scroll and paging events are hooked in the constructor, while item clicks are hooked
            // only in OnRegister.
            _wonderfulClipsPanel.OnScrollClick += OnScrollClick;

            ViewWonderfulClipsPanel.OnNextPage += OnNextPage;
            ViewWonderfulClipsPanel.OnPreviousPage += OnPreviousPage;
            ViewWonderfulClipsPanel.OnRayLeavePanelBtn += OnLeavePanelBtn;
        }

        private LivePreviewWonderfulClipsPanel ViewWonderfulClipsPanel
        {
            get { return _wonderfulClipsPanel; }
        }

        private void OnLeavePanelBtn()
        {
            if (OnRayLeavePanel != null)
            {
                OnRayLeavePanel();
            }
        }

        private void OnNextPage()
        {
            LoadWonderfulClipsNextPage();
        }

        private void OnPreviousPage()
        {
            LoadWonderfulClipsPreviousPage();
        }
        public void ShowView()
        {
            ViewWonderfulClipsPanel.ShowView();
        }

        public void HideView()
        {
            ViewWonderfulClipsPanel.HideView();
        }

        public override void OnRegister()
        {
            base.OnRegister();
            // The panel stays hidden after registration until a refresh with items, or an explicit
            // ShowView call, brings it up.
            ViewWonderfulClipsPanel.OnItemClick += OnItemClick;
            ViewWonderfulClipsPanel.HideView();
        }


        private void OnScrollClick(int pageNum)
        {
            // The page number from the scrollbar goes to the proxy without any range check here.
            LivePreviewWonderfulClipsProxy proxy =
                (LivePreviewWonderfulClipsProxy)Facade.RetrieveProxy("LivePreviewWonderfulClipsProxy");
            proxy.flipUpdateData(pageNum);
        }

        private void OnItemClick(ContentItemVO content, int index)
        {
            WelriRexIntent intent = new WelriRexIntent();
            intent.PutData("data", content);

            // The preview item is set before the fade starts. The entry video id is set inside the
            // fade callback, after ExchangePage has returned.
            PagePlayVideo.previewContentItemVO = livePreviewEntryData;

            GalnetixScreenFadeOut.FadeBlack2Black(delegate ()
                {
                    WelriRexPage.ExchangePage<PagePlayVideo>(intent);

                    PagePlayVideo.entryVideoId = content.videoID;
                });

            // Both reports are sent at once, without waiting for the fade to finish.
            ApplicationFacade.Instance.SendNotification("REPORT_VODVV", "直播预告推荐");
            GalnetixReportManager.ReportkoovrGazeMovie("liveRecommend");
        }

        public void UpdateLivePreviewWonderfulClipsData(ContentItemVO entryData)
        {
            // The entry item is stored before the load starts, so a clip clicked later refers to
            // this entry.
            livePreviewEntryData = entryData;
            LivePreviewWonderfulClipsProxy proxy =
                (LivePreviewWonderfulClipsProxy)Facade.RetrieveProxy("LivePreviewWonderfulClipsProxy");

            proxy.LoadWonderfulClipsByPage(entryData);
        }

        public override IEnumerable<string> ListNotificationInterests
        {
            get
            {
                return new List<string>
                {
                    "REFRESH_LIVE_PREVIEW_WONDERFUL_CLIPS_LIST",

                    "INPUT_SLIDE_UP",
                    "INPUT_SLIDE_DOWN"
                };
            }
        }

        public override void HandleNotification(INotification note)
        {
            switch (note.Name)
            {
                case "REFRESH_LIVE_PREVIEW_WONDERFUL_CLIPS_LIST":
                    // Both a false check and an empty item list hide the panel, so an old list is
                    // never left on screen.
                    if (NeedWonderfulClipsForCurrentLiveCategory())
                    {
                        LivePreviewWonderfulClipsProxy proxy =
                            (LivePreviewWonderfulClipsProxy)
                                Facade.RetrieveProxy("LivePreviewWonderfulClipsProxy");

                        if (proxy.Items.Count > 0)
                        {
                            // The scrollbar is updated before the cards load, from the proxy's
                            // current page and page count.
                            ViewWonderfulClipsPanel.UpdateScrollbarByPageNum(proxy.CurrentPage,
                                    proxy.VideoWonderfulClipsPageCount);

                            ViewWonderfulClipsPanel.LoadCardList(proxy.Items);
                        }
                        else
                        {
                            HideView();
                        }
                    }
                    else
                    {
                        HideView();
                    }

                    break;

                case "INPUT_SLIDE_UP":
                    // The return leaves HandleNotification at once when the panel is not active in
                    // the hierarchy, so slides then change no page.
                    if (ViewWonderfulClipsPanel.gameObject.activeInHierarchy == false)
                        return;

                    LoadWonderfulClipsNextPage();
                    break;

                case "INPUT_SLIDE_DOWN":
                    if (ViewWonderfulClipsPanel.gameObject.activeInHierarchy == false)
                        return;

                    LoadWonderfulClipsPreviousPage();
                    break;
                default:
                    Debug.LogError("LivePreviewWonderfulClipsMediator.HandleNotification no case " + note.Name);
                    break;
            }
        }

        /// <summary>
        /// True only when PageLivePreview is the top page and the live category flag is set.
        /// </summary>
        private bool NeedWonderfulClipsForCurrentLiveCategory()
        {
            if (WelriRexPage.IsTopPage<PageLivePreview>() &&
                    GalnetixDataManager.useLiveCategory)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        #region 翻页按钮回调

        private void LoadWonderfulClipsPreviousPage()
        {
            // Wraps backwards: on page 1 with a proxy page count of 4, this loads page 4. The
            // check uses the panel's page, but the wrap target comes from the proxy.
            if (ViewWonderfulClipsPanel.CurrentPage > 1)
            {
                LoadWonderfulClipsByPage(ViewWonderfulClipsPanel.CurrentPage - 1);
            }
            else
            {
                //视频集锦最后一页
                Debug.Log("LoadWonderfulClipsPreviousPage last page");
                LivePreviewWonderfulClipsProxy proxy =
                    (LivePreviewWonderfulClipsProxy)Facade.RetrieveProxy("LivePreviewWonderfulClipsProxy");
                LoadWonderfulClipsByPage(proxy.VideoWonderfulClipsPageCount);
            }
        }

        private void LoadWonderfulClipsNextPage()
        {
            // Wraps forwards: with the panel on page 3 of 3, this loads page 1.
            if (ViewWonderfulClipsPanel.CurrentPage < ViewWonderfulClipsPanel.TotalPage)
            {
                LoadWonderfulClipsByPage(ViewWonderfulClipsPanel.CurrentPage + 1);
            }
            else
            {
                //视频集锦第一页
                Debug.Log("LoadWonderfulClipsPreviousPage first page");
                LivePreviewWonderfulClipsProxy proxy =
                    (LivePreviewWonderfulClipsProxy)Facade.RetrieveProxy("LivePreviewWonderfulClipsProxy");
                LoadWonderfulClipsByPage(1);
            }
        }

        private void LoadWonderfulClipsByPage(int pageNum)
        {
            LivePreviewWonderfulClipsProxy proxy =
                (LivePreviewWonderfulClipsProxy)Facade.RetrieveProxy("LivePreviewWonderfulClipsProxy");
            // Every page change from this mediator goes through this proxy call.
            proxy.flipUpdateData(pageNum);
        }

        #endregion
    }
}
