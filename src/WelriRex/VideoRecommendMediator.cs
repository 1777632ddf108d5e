/*
 * Connects the recommendation panel in the video player to VideoRecommendProxy and to the shared
 * mode flags in GalnetixDataManager, using PureMVC. The constructor subscribes to the panel's
 * scroll and page events, and OnRegister adds the item-click handler and hides the panel. Panel
 * events and input notifications become page loads on the proxy. When REFRESH_RECOMMEND_LIST
 * arrives, the panel is redrawn from the proxy's current page, page count and items. An item click
 * starts playback and changes the global category state. It then asks the proxy for the
 * recommendation page that fits the new mode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace WelriRex{
    using PureMVC.Patterns;
    using PureMVC.Interfaces;

    /// <summary>
    /// 控制面板Mediator(播放器UI主体)
    /// </summary>
    public class VideoRecommendMediator : Mediator, IMediator
    {
        /// <summary>
        /// The new modifier hides Mediator.NAME. The constructor passes this value to base, so the
        /// facade registers and looks up the mediator under this key.
        /// </summary>
        public new const string NAME = "VideoRecommendMediator";
        
        // 某些操作需要返回上个页面
        public Action OnPageBack;
        
        // The view component
        VideoRecommendPanel _videoRecommendPanel;
    
        /// <summary>
        /// Only the scroll and page events are attached here, and they stay attached for the
        /// panel's lifetime. The item-click handler is attached later in OnRegister, so item clicks
        /// do nothing until the facade registers this mediator.
        /// </summary>
        public VideoRecommendMediator( VideoRecommendPanel recommendPanel):base(NAME,recommendPanel)
        {
            _videoRecommendPanel = recommendPanel;
             _videoRecommendPanel.OnScrollClick += OnScrollClick;
            ViewVideoRecommendPanel.OnNextPage += OnNextPage;
            ViewVideoRecommendPanel.OnPreviousPage += OnPreviousPage;
        }

        /// <summary>
        /// A plain accessor over the stored panel, used by every method below instead of the field.
        /// </summary>
        VideoRecommendPanel ViewVideoRecommendPanel
        {
            get { return _videoRecommendPanel; }
        }

        /// <summary>
        /// Panel page events share the wrap-around paging used by slide input, so the last page
        /// leads back to page 1 and page 1 leads to the last page.
        /// </summary>
        void OnNextPage()
        {
            LoadRecommendNextPage();
        }
        
        void OnPreviousPage()
        {
            LoadRecommendPreviousPage();
        }
        
        /// <summary>
        /// ShowView and HideView only forward to the panel. The checks on whether there is data to
        /// show are made in HandleNotification.
        /// </summary>
        public void ShowView()
        {
            ViewVideoRecommendPanel.ShowView();
        }

        public void HideView()
        {
            ViewVideoRecommendPanel.HideView();
        }

        // 通用View
        public override void OnRegister()
        {
            // The panel starts hidden and appears only when a show notification arrives while the
            // proxy holds items.
            base.OnRegister();
            
            // 初始化各类组件点击事件
            ViewVideoRecommendPanel.OnItemClick += OnItemClick;
            
            // 默认操作
            ViewVideoRecommendPanel.HideView();
        }

        /// <summary>
        /// The page number from the scrollbar goes straight to the proxy. This skips the range
        /// checks and wrapping in LoadRecommendPreviousPage and LoadRecommendNextPage.
        /// </summary>
        void OnScrollClick(int pageNum){
            VideoRecommendProxy recommedProxy = (VideoRecommendProxy)Facade.RetrieveProxy(VideoRecommendProxy.NAME);
            recommedProxy.flipUpdateData(pageNum);
            GalnetixReportManager.ReportkoovrGazeMovie("RecommendNext");
        }

        void OnItemClick(ContentItemVO content,int index)
        {
           
            // The playing flag is cleared before any branch starts a video, so picking a
            // recommendation plays it without pausing first.
            LorsaNex.LorsaNexManager.PLAYING=false;//点击右侧看什么就播放，不需要暂停
            // There are three cases. A series loads its first video through the CMS request. A
            // movie-library series loads its first video through the library request. Any other
            // item is played as it is.
            if(content.isSeries){
                // The current album and category type are saved first, so the failure callback can
                // put them back if the fetch fails or returns nothing.
                CurrentCategoryInfo lastAlbum = GalnetixDataManager.currentAlbum;
                GalnetixDataManager.CategoryType lastType = GalnetixDataManager.currentCategoryType;
                GalnetixDataManager.currentAlbum=new CurrentCategoryInfo(content);
                // The album mode must be set before the request, because the request reads
                // currentActiveCategory right after this call.
                GalnetixDataManager.SetUseAlbumCategory();
                // A failed or empty fetch shows a toast and undoes the switch to the album.
                OnRequestError fail = (string errorMsg) => {
                    GalnetixDataManager.currentAlbum = lastAlbum;
                    GalnetixDataManager.currentCategoryType = lastType;
                    GalnetixToast.ShowDataFail();
                };
                // On success only the first returned video is played, and
                // UPDATE_VIDEO_SELECTION_ALBUM then sends the clicked album item. The same fail
                // delegate is used both for request errors and for empty results.
                SingletonMono<CgiManager>.Instance.LoadVideoDataByCMS(GalnetixDataManager.currentActiveCategory.data.CategoryId,delegate (ResultContents result) { 
                     // Only the first result is used.
                     if (result.contents == null || result.contents.Count == 0) { fail(null); return; }
                     // entryVideoId is set before START_PLAY_VIDEO is sent, so the play page can
                     // read it while handling that notification.
                     PagePlayVideo.entryVideoId= result.contents[0].videoID;
                     SendNotification(GalnetixNote.START_PLAY_VIDEO, result.contents[0]);
                     SendNotification(GalnetixNote.UPDATE_VIDEO_SELECTION_ALBUM,content);
                }, fail,
                        1, 1);
                
            }else if (content.isMovieLibrarySeries){
                // In this branch the previous category state is not saved. A failed or empty fetch
                // only shows a toast, and the movie-library category stays selected.
                GalnetixDataManager.currentMovieLibraryCategory=new CurrentCategoryInfo(content);
                GalnetixDataManager.SetMovieLibraryCategory();
                // The library request uses the nested data.id of the active category, not its
                // CategoryId.
                SingletonMono<CgiManager>.Instance.LoadVideoDataByMovieLibrary(GalnetixDataManager.currentActiveCategory.data.data.id, delegate(ResultContents result) { 
                    if (result.contents == null || result.contents.Count == 0) { GalnetixToast.ShowDataFail(); return; }
                    PagePlayVideo.entryVideoId= result.contents[0].videoID;
                    SendNotification(GalnetixNote.START_PLAY_VIDEO, result.contents[0]);
                    SendNotification(GalnetixNote.UPDATE_VIDEO_SELECTION_ALBUM,content);
                }, (string errorMsg) => {
                    GalnetixToast.ShowDataFail();
                },
                        1, 1);
            }else{
                 // A single video needs no fetch, so the clicked item itself is sent to start
                 // playback.
                 SendNotification(GalnetixNote.START_PLAY_VIDEO, content);
            }
                  
            // This runs as soon as the request is sent, not when its callback fires. The
            // recommendation refresh therefore sees the album or library state set above, even if
            // the fetch later fails and the series branch undoes that state.
            OnClickRefreshRecommendData(content);
            ApplicationFacade.Instance.SendNotification(GalnetixNote.REPORT_VODVV);
            GalnetixReportManager.ReportkoovrGazeMovie("Recommend");
        }
        //item点击成功后，立马拉取最新的剧集播单页的数据，其实是局部更新界面
        public void OnClickRefreshRecommendData(ContentItemVO contentData)
        {
            // The loader is chosen from the mode flags in a set order: live playback, then album,
            // then any mode that is neither history nor local. In history or local mode this
            // method loads nothing.
            VideoRecommendProxy recommedProxy = (VideoRecommendProxy)Facade.RetrieveProxy(VideoRecommendProxy.NAME);
  
             if(GalnetixDataManager.useTabeLive)
            {//直播回放已经不再使用了
            }
            else
            {
                 // In album mode, a series album loads series recommendations by the cinema
                 // category id and the clicked item's CategoryId. A non-series album loads video
                 // recommendations around the clicked item's data.id. Both use the page the panel
                 // is showing now.
                 if (GalnetixDataManager.useAlbumCategory && GalnetixDataManager.currentAlbum != null)
                {   
                    //电影||电视剧，专辑页 
                    if(GalnetixDataManager.currentAlbum.categoryInfo.isSeries)
                        recommedProxy.LoadRecommendsSeriesByPage(GalnetixDataManager.currentCinemaCategory.categoryInfo.CategoryId, ViewVideoRecommendPanel.CurrentPage, contentData.CategoryId);
                    else
                        recommedProxy.LoadRecommendsVideoByPage(GalnetixDataManager.currentActiveCategory.categoryInfo.CategoryId, ViewVideoRecommendPanel.CurrentPage, contentData.data.id);
                }
                else if(!GalnetixDataManager.useHistoryCategory && !GalnetixDataManager.useLocalCategory)
                {
                    // The movie-library loader takes both of its ids from the library category
                    // itself, so the clicked item does not change which page is fetched.
                    if (GalnetixDataManager.useMovieLibraryCategory)
                    {
                        //影库
                        recommedProxy.LoadRecommendsLibraryByPage(GalnetixDataManager.currentMovieLibraryCategory.categoryInfo.CategoryId, ViewVideoRecommendPanel.CurrentPage, GalnetixDataManager.currentMovieLibraryCategory.categoryInfo.data.id);
                    }
                    else
                    {
                        //视频列表中点击
                        recommedProxy.LoadRecommendsVideoByPage(GalnetixDataManager.currentActiveCategory.categoryInfo.CategoryId, ViewVideoRecommendPanel.CurrentPage,contentData.data.id);
                    }
                }
            }
        }

        /// <summary>
        /// 视频播放线程中，刷新数据，切到下一集
        /// </summary>
        public void RefreshAlbumData()
        {
            // This follows the same mode order as OnClickRefreshRecommendData, but it is keyed on
            // the video now playing instead of a clicked item. For a series album it loads
            // nothing.
            VideoRecommendProxy recommedProxy = (VideoRecommendProxy)Facade.RetrieveProxy(VideoRecommendProxy.NAME);
            if(GalnetixDataManager.useTabeLive)
            {//直播回放已经不再使用了
            }
            else
            {
                if (GalnetixDataManager.useAlbumCategory && GalnetixDataManager.currentAlbum != null)
                {   
                    //电影||电视剧
                    if(!GalnetixDataManager.currentAlbum.categoryInfo.isSeries)
                        recommedProxy.LoadRecommendsVideoByPage(GalnetixDataManager.currentActiveCategory.categoryInfo.CategoryId, ViewVideoRecommendPanel.CurrentPage, LorsaNex.LorsaNexManager.CurrentPlayVideo.videoID);
                }
                else if(!GalnetixDataManager.useHistoryCategory && !GalnetixDataManager.useLocalCategory)
                {
                    if(GalnetixDataManager.useMovieLibraryCategory)
                    {
                        //影库
                        recommedProxy.LoadRecommendsLibraryByPage(GalnetixDataManager.currentMovieLibraryCategory.categoryInfo.CategoryId, ViewVideoRecommendPanel.CurrentPage, GalnetixDataManager.currentMovieLibraryCategory.categoryInfo.data.id);
                    }
                    else
                    {
                        //视频列表中点击
                        recommedProxy.LoadRecommendsVideoByPage(GalnetixDataManager.currentActiveCategory.categoryInfo.CategoryId, ViewVideoRecommendPanel.CurrentPage, LorsaNex.LorsaNexManager.CurrentPlayVideo.videoID);
                    }
                }
            }
        }

        /// <summary>
        /// UpdateSeriesData follows the album path for series, using the cinema category and the
        /// current album's CategoryId.
        /// </summary>
        public void UpdateSeriesData()
        {
            // Any exception, such as a NullReferenceException when currentCinemaCategory or
            // currentAlbum is null, is logged and not rethrown.
            try
            {
                VideoRecommendProxy recommedProxy = (VideoRecommendProxy)Facade.RetrieveProxy(VideoRecommendProxy.NAME);
                recommedProxy.LoadRecommendsSeriesByPage(GalnetixDataManager.currentCinemaCategory.categoryInfo.CategoryId,ViewVideoRecommendPanel.CurrentPage,GalnetixDataManager.currentAlbum.categoryInfo.CategoryId);
                
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
            }
        }

        /// <summary>
        /// In history mode the category id comes from the history item's string id (0 for a video
        /// with no box). int.Parse throws on a non-numeric id, and that is caught and logged.
        /// </summary>
        public void UpdateCommonVideoData()
        {
            try
            {
                VideoRecommendProxy recommedProxy = (VideoRecommendProxy)Facade.RetrieveProxy(VideoRecommendProxy.NAME);
                if(GalnetixDataManager.useHistoryCategory){
                   ContentItemVO vo =  GalnetixDataManager.currentHistoryContentVO;
                   recommedProxy.LoadRecommendsVideoByPage( string.IsNullOrEmpty(vo.data.id) ? 0 : int.Parse(vo.data.id),ViewVideoRecommendPanel.CurrentPage,LorsaNex.LorsaNexManager.CurrentPlayVideo.videoID);
                }else{
                    // Outside history mode, the id comes from the active category.
                    recommedProxy.LoadRecommendsVideoByPage(GalnetixDataManager.currentActiveCategory.categoryInfo.CategoryId, ViewVideoRecommendPanel.CurrentPage, LorsaNex.LorsaNexManager.CurrentPlayVideo.videoID);
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Unlike the two methods above, this one has no try/catch, so a null library category
        /// throws to the caller.
        /// </summary>
        public void UpdateMovieLibraryVideoData()
        {
            VideoRecommendProxy recommedProxy = (VideoRecommendProxy)Facade.RetrieveProxy(VideoRecommendProxy.NAME);

            recommedProxy.LoadRecommendsLibraryByPage(GalnetixDataManager.currentMovieLibraryCategory.categoryInfo.CategoryId, ViewVideoRecommendPanel.CurrentPage, GalnetixDataManager.currentMovieLibraryCategory.categoryInfo.data.id);
        }

        /// <summary>
        /// HandleNotification handles every name in this list. Its default branch logs an error for
        /// any other name that reaches it.
        /// </summary>
        public override IEnumerable<string> ListNotificationInterests
        {
            get
            {
                return new List<string>
                {
                    GalnetixNote.REFRESH_RECOMMEND_LIST,
                    GalnetixNote.SHOW_CONTROL_PLAY,
                    GalnetixNote.HIDE_CONTROL_PLAY,
                    GalnetixNote.INPUT_SLIDE_UP,
                    GalnetixNote.INPUT_SLIDE_DOWN,
                    GalnetixNote.SHOW_PANEL_VIDEO_RECOMMEND,
                    GalnetixNote.HIDE_PANEL_VIDEO_RECOMMEND,
                    GalnetixNote.UPDATE_RECOMMEND_FOR_PREVIOUS_VIDEO,
                    GalnetixNote.UPDATE_RECOMMEND_FOR_NEXT_VIDEO,
                };
            }
        }

        public override void HandleNotification(INotification note)
        {
            // Every case runs inside this try, so a failure while handling one notification is
            // logged and not thrown to the sender.
            try
            {
                switch (note.Name)
                {
                    //播放器消息体
                    case GalnetixNote.REFRESH_RECOMMEND_LIST:
                        {

                            //从数据层收到更新推荐面板消息，点击跳转可能不会走这里

                            if (GalnetixDataManager.useTabeLive == false && GalnetixDataManager.useLocalCategory == false)
                            {
                                // The scrollbar is set from the proxy's page and page count before
                                // the cards are loaded. This keeps the panel's CurrentPage and
                                // TotalPage in line with the items it shows.
                                VideoRecommendProxy recommedProxy = (VideoRecommendProxy)Facade.RetrieveProxy(VideoRecommendProxy.NAME);
                                ViewVideoRecommendPanel.UpdateScrollbarByPageNum(recommedProxy.CurrentPage, recommedProxy.VideoRecommendPageCount);
                                ViewVideoRecommendPanel.LoadCardList(recommedProxy.Items);
                            }
                        }
                        break;
                    case GalnetixNote.SHOW_CONTROL_PLAY:
                        {
                            // 限制操作条件
                            if (WelriRexPage.IsTopPage<PagePlayVideo>() &&
                               GalnetixDataManager.useTabeLive == false &&
                               GalnetixDataManager.useLocalCategory == false &&
                               !GalnetixDataManager.currentVideo.isLive &&
                               !GalnetixDataManager.currentVideo.isTidbit)
                            {
                                // 需要判断推荐是否有数据可显示
                                VideoRecommendProxy dataProxy = (VideoRecommendProxy)Facade.RetrieveProxy(VideoRecommendProxy.NAME);
                                // When the conditions above fail, the panel's visibility is left
                                // as it is. When they pass, the panel is shown only if the proxy
                                // has at least one item, and hidden otherwise.
                                if (dataProxy.Items.Count > 0)
                                {
                                    ShowView();
                                }
                                else
                                {
                                    HideView();
                                }
                            }
                        }
                        break;
                    case GalnetixNote.HIDE_CONTROL_PLAY:
                        {
                            HideView();
                        }
                        break;
                    // 直接显示
                    case GalnetixNote.SHOW_PANEL_VIDEO_RECOMMEND:
                        {
                            // 限制操作条件
                            if (WelriRexPage.IsTopPage<PagePlayVideo>() &&
                                GalnetixDataManager.useTabeLive == false &&
                                GalnetixDataManager.useLocalCategory == false &&
                                GalnetixDataManager.useHistoryCategory == false)
                            {
                                // 需要判断推荐是否有数据可显示
                                VideoRecommendProxy dataProxy = (VideoRecommendProxy)Facade.RetrieveProxy(VideoRecommendProxy.NAME);
                                // This case checks the history mode instead of the live and tidbit
                                // flags of the current video. Otherwise its show or hide rule
                                // matches the one for SHOW_CONTROL_PLAY.
                                if (dataProxy.Items.Count > 0)
                                {
                                    ShowView();
                                }
                                else
                                {
                                    HideView();
                                }
                            }
                        }
                        break;
                    case GalnetixNote.HIDE_PANEL_VIDEO_RECOMMEND:
                        {
                            HideView();
                        }
                        break;

                    // 操作响应
                    case GalnetixNote.INPUT_SLIDE_UP:
                        {
                            // Slide input is ignored unless the panel is active in the hierarchy
                            // and its activeForReticle flag is set. The return leaves
                            // HandleNotification early, and no report is sent.
                            if (!ViewVideoRecommendPanel.gameObject.activeInHierarchy ||
                                !ViewVideoRecommendPanel.activeForReticle)
                            {
                                return;
                            }

                            // Sliding up moves to the next page, and sliding down, below, moves to
                            // the previous page. Both wrap around at the ends.
                            LoadRecommendNextPage();
                            GalnetixReportManager.ReportkoovrGazeMovie("RecommendScroll");
                        }
                        break;
                    case GalnetixNote.INPUT_SLIDE_DOWN:
                        {
                            if (!ViewVideoRecommendPanel.gameObject.activeInHierarchy ||
                                !ViewVideoRecommendPanel.activeForReticle)
                            {
                                return;
                            }
                            LoadRecommendPreviousPage();
                            GalnetixReportManager.ReportkoovrGazeMovie("RecommendScroll");
                        }
                        break;
                    //推荐数据不再当播放器的子面板（highlight）,点击第一个推荐项跳转，本身不需要去刷新数据
                    case GalnetixNote.UPDATE_RECOMMEND_FOR_PREVIOUS_VIDEO:
                        {
                            // Both the previous-video and next-video notifications do the same
                            // thing. They refresh only while the panel is active, through
                            // RefreshAlbumData and the mode order it uses.
                            if (!ViewVideoRecommendPanel.gameObject.activeInHierarchy)
                                return;
                            RefreshAlbumData(); 
                        }
                        break;
                    //故意这样写，将来区别对待更清晰
                    case GalnetixNote.UPDATE_RECOMMEND_FOR_NEXT_VIDEO:
                        {
                            if (!ViewVideoRecommendPanel.gameObject.activeInHierarchy)
                                return;
                            RefreshAlbumData();
                        }
                        break;
                    default:
                        // This is reached only if the interest list names a notification that has
                        // no case here.
                        Debug.LogError("VideorRecommendMediator.HandleNotification no case " + note.Name);
                        break;
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
            }
        }

        void LoadRecommendPreviousPage()
        {
            // Page numbers start at 1. Going back from page 1 wraps to the last page, taken from
            // the proxy's page count. For example, if CurrentPage is 1 and VideoRecommendPageCount
            // is 5, page 5 is loaded.
            if (ViewVideoRecommendPanel.CurrentPage > 1)
            {
                LoadRecommendByPage(ViewVideoRecommendPanel.CurrentPage - 1);
            }
            else
            {
                Debug.Log("LoadRecommendPreviousPage first page");

                VideoRecommendProxy dataProxy = (VideoRecommendProxy)Facade.RetrieveProxy(VideoRecommendProxy.NAME);
                LoadRecommendByPage(dataProxy.VideoRecommendPageCount);
            }
        }

        void LoadRecommendNextPage()
        {
            // Going forward is bounded by the panel's TotalPage and wraps to page 1. For example,
            // if CurrentPage is 5 and TotalPage is 5, page 1 is loaded. If CurrentPage is 3, page
            // 4 is loaded.
            if (ViewVideoRecommendPanel.CurrentPage < ViewVideoRecommendPanel.TotalPage)
            {
                LoadRecommendByPage(ViewVideoRecommendPanel.CurrentPage + 1);
            }
            else
            {
                Debug.Log("LoadRecommendPreviousPage last page");

                VideoRecommendProxy dataProxy = (VideoRecommendProxy)Facade.RetrieveProxy(VideoRecommendProxy.NAME);
                LoadRecommendByPage(1);
            }
        }

        void LoadRecommendByPage(int pageNum)
        {
            // All paging goes through the proxy's flipUpdateData. The panel is redrawn only when
            // REFRESH_RECOMMEND_LIST is handled, not right after this call.
            VideoRecommendProxy recommedProxy = (VideoRecommendProxy)Facade.RetrieveProxy(VideoRecommendProxy.NAME);
            recommedProxy.flipUpdateData(pageNum);
        }
    }
}
