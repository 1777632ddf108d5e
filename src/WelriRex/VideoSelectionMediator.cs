/*
 * Drives the episode or playlist selector panel of the player by turning panel events and
 * framework notifications into page requests and view changes. Paging, scroll clicks and item
 * clicks all end in a call on VideoSelectionProxy for the panel's CurrentAlbum. The cards are
 * drawn later, when REFRESH_SELECTION_LIST is handled, from the proxy's Items and page counts.
 * Whether the panel may be shown depends on a global check of the album behind the play page.
 * Notifications for swipes and next or previous video only act while the panel is active.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace WelriRex{
    using PureMVC.Patterns;
    using PureMVC.Interfaces;

    /// <summary>
    /// 控制面板Mediator(播放器UI主体)
    /// </summary>
    public class VideoSelectionMediator : Mediator, IMediator
    {
        /// <summary>
        /// Mediator for the episode or playlist selector panel. It pages through the current
        /// album's items and reloads playback when one is picked.
        /// </summary>
        public new const string NAME = "VideoSelectionMediator";

        // 某些操作需要返回上个页面
        public Action OnPageBack;
        
        // The view component
        VideoSelectionPanel _videoSelectionPanel;
    
        /// <summary>
        /// Passes the panel to the base Mediator as its view component and keeps a typed reference.
        /// Scroll and page-button handlers are wired here, but the item-click handler is wired only
        /// in OnRegister, so item clicks do nothing until the mediator is registered.
        /// </summary>
        public VideoSelectionMediator( VideoSelectionPanel selectionPanel):base(NAME,selectionPanel)
        {
            _videoSelectionPanel = selectionPanel;
             _videoSelectionPanel.OnScrollClick += OnScrollClick;
            ViewVideoSelectionPanel.OnNextPage += OnNextPage;
            ViewVideoSelectionPanel.OnPreviousPage += OnPreviousPage;
        }

        /// <summary>
        /// Typed access to the view component, used by every handler below.
        /// </summary>
        VideoSelectionPanel ViewVideoSelectionPanel
        {
            get { return _videoSelectionPanel; }
        }

        /// <summary>
        /// Page-button handlers share the wrap-around logic used by swipe notifications.
        /// </summary>
        void OnNextPage()
        {
            LoadSelectionNextPage();
        }
        
        void OnPreviousPage()
        {
            LoadSelectionPreviousPage();
        }
        
        public void ShowView()
        {
            ViewVideoSelectionPanel.ShowView();
        }

        public void HideView()
        {
             
            ViewVideoSelectionPanel.HideView();
        }
        
        // 通用View
        public override void OnRegister()
        {
            // Hiding the panel on registration means it stays hidden until a SHOW_CONTROL_PLAY or
            // SHOW_PANEL_VIDEO_SELECTION note passes NeedSelectionForCurrentAlbum.
            base.OnRegister();
            
            // 初始化各类组件点击事件
            ViewVideoSelectionPanel.OnItemClick += OnItemClick;
            
            // 默认操作
            ViewVideoSelectionPanel.HideView();
        }
        
        /// <summary>
        /// Only hands the request to the proxy. Nothing on the panel changes here; the new page
        /// reaches the panel when REFRESH_SELECTION_LIST is handled.
        /// </summary>
        void LoadSelectionByPage(int pageNum)
        {
            VideoSelectionProxy selectionProxy = (VideoSelectionProxy)Facade.RetrieveProxy(VideoSelectionProxy.NAME);
            // Pages are always requested for the panel's CurrentAlbum, so the panel's album must
            // be set before any paging.
            selectionProxy.LoadSelectionsByPage(ViewVideoSelectionPanel.CurrentAlbum, pageNum);
        }

        /// <summary>
        /// A click on the scrollbar jumps straight to the given page number with no range check
        /// here. The report tag is chosen by album type: needVideoSelection is tested first, so an
        /// album with both flags reports as an episode scroll, and an album with neither reports
        /// nothing.
        /// </summary>
        void OnScrollClick(int pageNum){
            LoadSelectionByPage(pageNum);
            if (ViewVideoSelectionPanel.CurrentAlbum.needVideoSelection)
            {
                GalnetixReportManager.ReportkoovrGazeMovie("EpisodeScrollClick");
            }else if (ViewVideoSelectionPanel.CurrentAlbum.needVideoPlayList)
            {
                GalnetixReportManager.ReportkoovrGazeMovie("ListScrollClick");
            }else{

            }
        }

        /// <summary>
        /// Order matters here. Playback reloads first, then the current page is re-fetched,
        /// presumably to show the new playing mark. Recommendations are then told the video
        /// changed.
        /// </summary>
        void OnItemClick(ContentItemVO content,int index)
        {
            // The playing flag is cleared before the reload notification goes out.
            LorsaNex.LorsaNexManager.PLAYING=false;
            SendNotification(GalnetixNote.RELOAD_VIDEO, content);
            VideoSelectionProxy selectionProxy = (VideoSelectionProxy)Facade.RetrieveProxy(VideoSelectionProxy.NAME);
            // Re-requests the page the panel is already on, so the panel stays on the same page
            // rather than jumping to the clicked item's page.
            selectionProxy.LoadSelectionsByPage(ViewVideoSelectionPanel.CurrentAlbum, ViewVideoSelectionPanel.CurrentPage);
            ApplicationFacade.Instance.SendNotification(GalnetixNote.UPDATE_RECOMMEND_FOR_NEXT_VIDEO,content);
            if (ViewVideoSelectionPanel.CurrentAlbum.needVideoSelection)
            {
                GalnetixReportManager.ReportkoovrGazeMovie("Episode");
            }else if (ViewVideoSelectionPanel.CurrentAlbum.needVideoPlayList)
            {
                GalnetixReportManager.ReportkoovrGazeMovie("List");
            }else{

            }
        }

        /// <summary>
        /// Each name listed here has its own case in HandleNotification. A fresh list is built on
        /// every read.
        /// </summary>
        public override IEnumerable<string> ListNotificationInterests
        {
            get
            {
                return new List<string>
                {
                    GalnetixNote.REFRESH_SELECTION_LIST,
                    GalnetixNote.SHOW_CONTROL_PLAY,
                    GalnetixNote.HIDE_CONTROL_PLAY,
                    GalnetixNote.INPUT_SLIDE_UP,
                    GalnetixNote.INPUT_SLIDE_DOWN,
                    GalnetixNote.SHOW_PANEL_VIDEO_SELECTION,
                    GalnetixNote.HIDE_PANEL_VIDEO_SELECTION,
                    GalnetixNote.UPDATE_SELECTION_FOR_PREVIOUS_VIDEO,
                    GalnetixNote.UPDATE_SELECTION_FOR_NEXT_VIDEO,
                    GalnetixNote.UPDATE_VIDEO_SELECTION_ALBUM,
                };
            }
        }

        /// <summary>
        /// 数据变化，更新UI
        /// </summary>
        /// <param name="data"></param>
        public void UpdateAlbumData(ContentItemVO data)
        {
            //更新的UI需要在加载数据之前，先标记自己归属于那个专辑，否则获取录取总页数时根据UI所属专辑取值错误
            ViewVideoSelectionPanel.UpdateAlbumData(data, 1);
            // The proxy is asked for the panel's CurrentPage read after the panel has been given
            // the new album, so the request follows whatever page the panel set for itself.
            VideoSelectionProxy selectionProxy = (VideoSelectionProxy)Facade.RetrieveProxy(VideoSelectionProxy.NAME);
            selectionProxy.LoadSelectionsByPage(data, ViewVideoSelectionPanel.CurrentPage);

        }

        /// <summary>
        /// There is no try/catch here, unlike the recommendations mediator. A null CurrentAlbum or
        /// a null body in UPDATE_VIDEO_SELECTION_ALBUM throws to the caller.
        /// </summary>
        public override void HandleNotification(INotification note)
        {
            // The swipe and previous or next video cases end with return rather than break when
            // the panel is inactive; since nothing follows the switch, both simply end the call.
            switch (note.Name)
            {
                case GalnetixNote.UPDATE_VIDEO_SELECTION_ALBUM:
                    {
                         ContentItemVO data = note.Body as ContentItemVO;
                         UpdateAlbumData(data);
                    }
                    break;
                case GalnetixNote.REFRESH_SELECTION_LIST:
                    {
                        // When selection is not needed the panel is hidden, even if it was open,
                        // so a change to a whole-movie album closes it on the next refresh.
                        if (NeedSelectionForCurrentAlbum())
                        {
                            VideoSelectionProxy selectionProxy = (VideoSelectionProxy)Facade.RetrieveProxy(VideoSelectionProxy.NAME);
                            // Episode albums and playlists keep separate page counts in the proxy.
                            // The one that matches the album type must be used.
                            if (ViewVideoSelectionPanel.CurrentAlbum.needVideoSelection)
                            {
                                // The page shown on the scrollbar comes from the proxy, not the
                                // panel. For example, if the proxy holds page 2 of an episode
                                // album with VideoSelectionPageCount 4, the scrollbar is set to 2
                                // of 4.
                                ViewVideoSelectionPanel.UpdateScrollbarByPageNum(selectionProxy.CurrentPage, selectionProxy.VideoSelectionPageCount);
                            }
                            else
                            {
                                ViewVideoSelectionPanel.UpdateScrollbarByPageNum(selectionProxy.CurrentPage, selectionProxy.VideoListPageCount);
                            }

                            // Cards are loaded after the scrollbar is updated, from whatever Items
                            // the proxy now holds.
                            ViewVideoSelectionPanel.LoadCardList(selectionProxy.Items);
                        }
                        else
                        {//若是整集等则隐藏播单或选集
                            ViewVideoSelectionPanel.HideView();
                        }
                    }
                    break;
                // Showing the player controls also shows the selector, but only when the current
                // album needs one.
                case GalnetixNote.SHOW_CONTROL_PLAY:
                    {
                        if (NeedSelectionForCurrentAlbum())
                        {
                            ShowView();
                        }
                        else
                        {
                            HideView();
                        }
                    }
                    break;
                case GalnetixNote.HIDE_CONTROL_PLAY:
                    {
                        HideView();
                    }
                    break;
                // Same rule as SHOW_CONTROL_PLAY: the request to show is turned into a hide when
                // the album needs no selection.
                case GalnetixNote.SHOW_PANEL_VIDEO_SELECTION:
                     {
                        if (NeedSelectionForCurrentAlbum())
                        {
                            ShowView();
                        }
                        else
                        {
                            HideView();
                        }
                    }
                    break;
                case GalnetixNote.HIDE_PANEL_VIDEO_SELECTION:
                     {
                        HideView();
                    }
                    break;
                // A swipe up moves to the next page and a swipe down to the previous one, each
                // followed by a scroll report.
                case GalnetixNote.INPUT_SLIDE_UP:
                    {
                        // Only the panel under the reticle pages on a swipe, which keeps it apart
                        // from the recommendations panel.
                        if (!ViewVideoSelectionPanel.gameObject.activeInHierarchy ||
                            !ViewVideoSelectionPanel.activeForReticle)
                        {
                            return;
                        }
                        LoadSelectionNextPage();
                        ReportScrollEvent();
                    }
                    break;
                case GalnetixNote.INPUT_SLIDE_DOWN:
                    {
                        if (!ViewVideoSelectionPanel.gameObject.activeInHierarchy ||
                            !ViewVideoSelectionPanel.activeForReticle)
                        {
                            return;
                        }
                        
                        LoadSelectionPreviousPage();
                        ReportScrollEvent();
    
                    }
                    break;
                //推荐数据不再当播放器的子面板（highlight）,点击第一个推荐项跳转，本身不需要去刷新数据
                case GalnetixNote.UPDATE_SELECTION_FOR_PREVIOUS_VIDEO:
                    {
                        // Hidden panels skip the refresh for the previous or next video.
                        if (!ViewVideoSelectionPanel.gameObject.activeInHierarchy)
                            return;
                        ViewVideoSelectionPanel.FreshForPrevious();
                    }
                    break;
                case GalnetixNote.UPDATE_SELECTION_FOR_NEXT_VIDEO:
                    {
                        if (!ViewVideoSelectionPanel.gameObject.activeInHierarchy)
                            return;
                        ViewVideoSelectionPanel.FreshForNext();
                    }
                    break;
                default:
                    // Any notification name not handled above is logged as an error and otherwise
                    // ignored.
                    Debug.LogError("VideoSelectionMediator.HandleNotification no case " + note.Name);

                    break;
            }
        }

        /// <summary>
        /// Same tag choice as OnScrollClick but with the scroll-gesture tags. An album with neither
        /// flag sends no report.
        /// </summary>
        void ReportScrollEvent(){
            if (ViewVideoSelectionPanel.CurrentAlbum.needVideoSelection)
            {
                GalnetixReportManager.ReportkoovrGazeMovie("EpisodeScroll");
            }else if (ViewVideoSelectionPanel.CurrentAlbum.needVideoPlayList)
            {
                GalnetixReportManager.ReportkoovrGazeMovie("ListScroll");
            }else{

            }
        }

        /// <summary>
        /// 当前专辑是否需要显示选集/播单
        /// </summary>
        /// <returns></returns>
        bool NeedSelectionForCurrentAlbum()
        {
            //如果由离开主页而进入PagePlayVideo页
            if(WelriRexPage.IsTopPage<PagePlayVideo>())
            {   ContentItemVO contentItem=null;
                // The content item is taken from the first enabled source in a fixed order: album
                // category, then movie library category, then history. A source whose flag is set
                // but whose value is null is skipped and the next one is tried.
                if (GalnetixDataManager.useAlbumCategory && GalnetixDataManager.currentAlbum != null)
                {
                    contentItem = GalnetixDataManager.currentAlbum.categoryInfo;
                }
                else if (GalnetixDataManager.useMovieLibraryCategory && GalnetixDataManager.currentMovieLibraryCategory != null)
                {
                    contentItem = GalnetixDataManager.currentMovieLibraryCategory.categoryInfo;
                }
                else if (GalnetixDataManager.useHistoryCategory && GalnetixDataManager.currentHistoryContentVO != null)
                {
                    contentItem = GalnetixDataManager.currentHistoryContentVO;
                }

                // Either flag is enough. For example, a history item with needVideoSelection false
                // and needVideoPlayList true returns true.
                if (contentItem != null)
                {
                    if (contentItem.needVideoSelection)
                    {
                        return true;
                    }else if(contentItem.needVideoPlayList)
                    {
                        return true;
                    }
                }
            }
            // Reached whenever PagePlayVideo is not the top page, no source yields an item, or the
            // item sets neither flag.
            return false;
        }

        /// <summary>
        /// Wraps to the last page. The count is picked by album type, falling back to the playlist
        /// count when needVideoSelection is false.
        /// </summary>
        void LoadSelectionPreviousPage()
        {
            // On page 3 this loads page 2. On page 1 it wraps: for an episode album with
            // VideoSelectionPageCount 5 it loads page 5. The page count is read from the proxy,
            // not from the panel.
            if (ViewVideoSelectionPanel.CurrentPage > 1)
            {
                LoadSelectionByPage(ViewVideoSelectionPanel.CurrentPage - 1);
            }
            else
            {
                Debug.Log("LoadSelectionPreviousPage first page");

                VideoSelectionProxy selectionProxy = (VideoSelectionProxy)Facade.RetrieveProxy(VideoSelectionProxy.NAME);
                if (ViewVideoSelectionPanel.CurrentAlbum.needVideoSelection)
                {
                    LoadSelectionByPage(selectionProxy.VideoSelectionPageCount);
                }
                else
                {
                    LoadSelectionByPage(selectionProxy.VideoListPageCount);
                }
            }
        }
        /// <summary>
        /// Wraps to page 1 after the panel's TotalPage.
        /// </summary>
        void LoadSelectionNextPage()
        {
            // The forward limit is the panel's TotalPage, not a proxy count. With TotalPage 3,
            // page 2 loads page 3 and page 3 loads page 1.
            if (ViewVideoSelectionPanel.CurrentPage < ViewVideoSelectionPanel.TotalPage)
            {
                LoadSelectionByPage(ViewVideoSelectionPanel.CurrentPage + 1);
            }
            else
            {
                Debug.Log("LoadSelectionPreviousPage last page");

                VideoSelectionProxy selectionProxy = (VideoSelectionProxy)Facade.RetrieveProxy(VideoSelectionProxy.NAME);
                // Wrapping forward always goes back to page 1, whatever the album type.
                LoadSelectionByPage(1);
            }
        }
    }
}
