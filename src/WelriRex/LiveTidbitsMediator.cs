/*
 * Drives the tidbits popup shown over the video player. UpdateTidbitsData gives the panel the item
 * and its current page, then asks TidbitsSelectionProxy to load data for that item. On
 * REFRESH_SELECTION_TIDBITS the panel gets the proxy's page counts and cards, but only when
 * NeedSelectionForCurrentLiveCategory passes and the proxy holds more than one item; otherwise the
 * panel is hidden. The control-bar show and hide notifications set the panel's visibility, and
 * slide inputs and panel buttons page through the list with wrap-around. Clicking an item reloads
 * the video and then asks for the list to be refreshed.
 */
namespace WelriRex
{
    using System.Collections.Generic;
    using PureMVC.Interfaces;
    using UnityEngine;

    /// <summary>
    /// 预览选集弹框
    /// </summary>
    public class LiveTidbitsMediator : PureMVC.Patterns.Mediator
    {
        /// <summary>
        /// Hides the base NAME with new; this value is passed to the base constructor as the
        /// registration key.
        /// </summary>
        public new const string NAME = "LiveTidbitsMediator";

        private LiveTidbitsPanel _liveTidbitsPanel;

        public LiveTidbitsMediator(LiveTidbitsPanel selectionPanel, string name) : base(NAME, selectionPanel)
        {
            _liveTidbitsPanel = selectionPanel;
            // Scroll and paging events are hooked at construction, while item clicks are hooked
            // only in OnRegister.
            _liveTidbitsPanel.OnScrollClick += OnScrollClick;
            ViewLiveTidbitsPanel.OnNextPage += OnNextPage;
            ViewLiveTidbitsPanel.OnPreviousPage += OnPreviousPage;
        }

        private LiveTidbitsPanel ViewLiveTidbitsPanel
        {
            get { return _liveTidbitsPanel; }
        }

        private void OnNextPage()
        {
            LoadSelectionNextPage();
        }

        private void OnPreviousPage()
        {
            LoadSelectionPreviousPage();
        }
        public void ShowView()
        {
            ViewLiveTidbitsPanel.ShowView();
        }
        public void HideView()
        {
            ViewLiveTidbitsPanel.HideView();
        }

        /// <summary>
        /// 每次进入时刷新
        /// </summary> 
        public void ClearData()
        {
            // Clears only the proxy's data; the panel keeps whatever it shows until the next
            // refresh.
            TidbitsSelectionProxy proxy = (TidbitsSelectionProxy) Facade.RetrieveProxy("TidbitsSelectionProxy");

            proxy.ClearData();
        }

        public override void OnRegister()
        {
            base.OnRegister();
            ViewLiveTidbitsPanel.OnItemClick += OnItemClick;
        }

        private void LoadTidbitsByPage(int pageNum)
        {
            TidbitsSelectionProxy proxy = (TidbitsSelectionProxy) Facade.RetrieveProxy("TidbitsSelectionProxy");

            // Every page change from this mediator ends in this proxy call.
            proxy.FlipUpdateData(pageNum);
        }


        private void OnScrollClick(int pageNum)
        {
            LoadTidbitsByPage(pageNum);
            // The report goes out after the page load has been requested.
            GalnetixReportManager.ReportkoovrGazeMovie("LABEL_TIDBITS_CARD_CLICK");
        }

        private void OnItemClick(ContentItemVO content)
        {
            // RELOAD_VIDEO is sent first; REFRESH_SELECTION_TIDBITS is in this mediator's interest
            // list, so this same mediator then runs its refresh path.
            SendNotification("RELOAD_VIDEO", content);
            SendNotification("REFRESH_SELECTION_TIDBITS");
        }

        /// <summary>
        ///  控制栏小轨道数据
        /// </summary>
        /// <param name="data"></param>
        public void UpdateTidbitsData(ContentItemVO data)
        {
            // The panel gets the new item with its current page before the proxy starts loading.
            ViewLiveTidbitsPanel.UpdateTidbitsData(data, ViewLiveTidbitsPanel.CurrentPage);
            TidbitsSelectionProxy proxy = (TidbitsSelectionProxy) Facade.RetrieveProxy("TidbitsSelectionProxy");

            proxy.LoadTidbitsByPage(data);
        }

        /// <summary>
        /// Slide inputs and video-change notifications are handled only while the panel is active,
        /// as checked in HandleNotification.
        /// </summary>
        public override IEnumerable<string> ListNotificationInterests
        {
            get
            {
                return new List<string>
                {
                    "REFRESH_SELECTION_TIDBITS",

                    "SHOW_CONTROL_PLAY",
                    "HIDE_CONTROL_PLAY",
                    "HIDE_PANEL_VIDEO_SELECTION",

                    "INPUT_SLIDE_UP",
                    "INPUT_SLIDE_DOWN",

                    "UPDATE_SELECTION_FOR_PREVIOUS_VIDEO",
                    "UPDATE_SELECTION_FOR_NEXT_VIDEO"
                };
            }
        }

        public override void HandleNotification(INotification note)
        {
            switch (note.Name)
            {
                case "REFRESH_SELECTION_TIDBITS":
                    if (NeedSelectionForCurrentLiveCategory())
                    {
                        TidbitsSelectionProxy proxy =
                            (TidbitsSelectionProxy) Facade.RetrieveProxy("TidbitsSelectionProxy");
                        //移动直播无集锦 至少1条带跳转
                        if (proxy.Items.Count > 1)
                        {
                            //更新分页计数
                            ViewLiveTidbitsPanel.UpdateScrollbarByPageNum(proxy.CurrentPage,
                                    proxy.TidbitsListPageCount);

                            //刷新视频列表
                            ViewLiveTidbitsPanel.LoadCardList(proxy.Items);
                        }
                        else
                        {
                            ViewLiveTidbitsPanel.HideView();
                        }
                    }
                    else
                    {
                        ViewLiveTidbitsPanel.HideView();
                    }

                    break;
                case "SHOW_CONTROL_PLAY":
                    // Showing the control bar brings up the panel only when the same condition as
                    // the refresh path holds; otherwise it is hidden.
                    if (NeedSelectionForCurrentLiveCategory())
                    {
                        ShowView();
                    }
                    else
                    {
                        HideView();
                    }
                    break;
                case "HIDE_CONTROL_PLAY":
                    HideView();
                    break;
                case "HIDE_PANEL_VIDEO_SELECTION":
                    HideView();
                    break;

                case "INPUT_SLIDE_UP":
                    // Slides need the panel to be active in the hierarchy and also
                    // activeForReticle; if either is false, the return ends handling.
                    if (ViewLiveTidbitsPanel.gameObject.activeInHierarchy == false ||
                            ViewLiveTidbitsPanel.activeForReticle == false)
                        return;
                    LoadSelectionNextPage();
                    break;

                case "INPUT_SLIDE_DOWN":
                    if (ViewLiveTidbitsPanel.gameObject.activeInHierarchy == false ||
                            ViewLiveTidbitsPanel.activeForReticle == false)
                        return;
                    LoadSelectionPreviousPage();
                    break;
                case "UPDATE_SELECTION_FOR_PREVIOUS_VIDEO":
                    // Moving to the previous or next video only needs the panel to be active;
                    // activeForReticle is not checked here.
                    if (ViewLiveTidbitsPanel.gameObject.activeInHierarchy == false)
                        return;

                    ViewLiveTidbitsPanel.FreshForPreviousPage();
                    break;
                case "UPDATE_SELECTION_FOR_NEXT_VIDEO":
                    if (ViewLiveTidbitsPanel.gameObject.activeInHierarchy == false)
                        return;

                    ViewLiveTidbitsPanel.FreshForNextPage();
                    break;

                default:
                    Debug.LogError("ViewLiveTidbitsPanel.HandleNotification no case " + note.Name);
                    break;
            }
        }

        #region 辅助方法

        /// <summary>
        /// True only when PagePlayVideo is the top page, the live, history or search-result
        /// category flag is set, receiveContents holds more than one item and its last item has
        /// liveStatus LIVE_PLAYBACK.
        /// </summary>
        private bool NeedSelectionForCurrentLiveCategory()
        {
            //看现在是否是播放界面
            if (WelriRexPage.IsTopPage<PagePlayVideo>())
            {
                TidbitsSelectionProxy proxy = (TidbitsSelectionProxy) Facade.RetrieveProxy("TidbitsSelectionProxy");

                if (GalnetixDataManager.useLiveCategory || GalnetixDataManager.useHistoryCategory ||
                        GalnetixDataManager.useSearchResultCategory)
                {
                    //在内存集合中有剪辑
                    if (proxy.receiveContents.Count > 1 &&
                            proxy.receiveContents[proxy.receiveContents.Count - 1].liveStatus ==
                           ContentItemVO.LIVE_PLAYBACK)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        #endregion

        #region 翻页按钮回调

        private void LoadSelectionPreviousPage()
        {
            // Backward wrap is conditional: on page 1 it jumps to the proxy's last page only if
            // the panel's current tidbits item has needVideoSelection set; otherwise nothing
            // loads.
            if (ViewLiveTidbitsPanel.CurrentPage > 1)
            {
                LoadTidbitsByPage(ViewLiveTidbitsPanel.CurrentPage - 1);
            }
            else
            {
                TidbitsSelectionProxy proxy = (TidbitsSelectionProxy) Facade.RetrieveProxy("TidbitsSelectionProxy");


                if (ViewLiveTidbitsPanel.CurrentTidbits.needVideoSelection == true)
                    LoadTidbitsByPage(proxy.TidbitsListPageCount);
            }
        }

        private void LoadSelectionNextPage()
        {
            // Forward wrap has no such condition: on the panel's last page this always loads page
            // 1.
            if (ViewLiveTidbitsPanel.CurrentPage < ViewLiveTidbitsPanel.TotalPage)
            {
                LoadTidbitsByPage(ViewLiveTidbitsPanel.CurrentPage + 1);
            }
            else
            {
                TidbitsSelectionProxy proxy = (TidbitsSelectionProxy) Facade.RetrieveProxy("TidbitsSelectionProxy");
                LoadTidbitsByPage(1);
            }
        }

        #endregion
    }
}
