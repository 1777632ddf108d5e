/*
 * Holds the history card list and the local video list shown in the card area, and picks the next
 * or previous video to play. History pages are requested through CgiManager in LoadVideosByPage,
 * while local videos are fetched once by LoadLocalData and paged in memory by GetLocalVideosByPn.
 * Both paths end in UpdateCardData, which refills Items, writes total, item count and page back to
 * GalnetixDataManager.currentActiveCategory and sends REFRESH_HISTORY_CARD_LIST with the caller's
 * lockId. The paging methods read and write CurrentHistoryOrLocalPageNum on that shared category
 * object. PlayNextCard and PlayPreviousCard branch on the item kind: movie library series by seq
 * number, albums and series through HttpAPIManager, live items through TidbitsSelectionProxy, and
 * local videos by their index in LocalContents.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;
//================================================
using CardImageDict = System.Collections.Generic.Dictionary<int, UnityEngine.Texture2D>;
using CardVideoPlayerDict = System.Collections.Generic.Dictionary<int, LorsaNex.GalnetixVideoPlayer>;
using LorsaNex;
using MessengerIdManager = GalnetixNote;
//====================

namespace WelriRex
{
    /// <summary>
    /// 卡片显示区卡片历史列表数据
    /// </summary>
    public class SubHistoryListProxy : Proxy
    {
        /// <summary>
        /// Key under which Facade lookups find this proxy; the new modifier hides the base Proxy
        /// constant.
        /// </summary>
        public new const string NAME = "SubHistoryListProxy";
        /// <summary>
        /// Twelve history cards per page, different from the library's ten.
        /// </summary>
        public const int ITEM_COUNT_PER_PAGE = 12;
        private string entryVideoID = string.Empty;
        /// <summary>
        /// Local videos kept in this proxy; LoadLocalData replaces them, and playback and paging
        /// walk this list.
        /// </summary>
        IList<ContentItemVO> LocalContents = new List<ContentItemVO>();

        /// <summary>
        /// The empty list given to the base constructor becomes Data; Items casts it back, and it
        /// is cleared and refilled in place rather than replaced.
        /// </summary>
        public SubHistoryListProxy()
            : base(NAME, new List<ContentItemVO>())
        {
        }

        public IList<ContentItemVO> Items
        {
            get { return (IList<ContentItemVO>)Data; }
        }

        /// <summary>
        /// lockId plays no part in the request itself; it is only handed back with
        /// REFRESH_HISTORY_CARD_LIST when the reply or failure arrives.
        /// </summary>
        public void LoadCardData(int lockId, int pageNum)
        {
            // The page number is saved before the request; UpdateCardData later overwrites it with
            // the server's pn.
            GalnetixDataManager.currentActiveCategory.CurrentHistoryOrLocalPageNum = pageNum;
            // The category id is used only for the SAVE_CARD_LIST_PN notification, because the
            // history request carries just the page and page size.
            LoadVideosByPage(lockId, GalnetixDataManager.currentActiveCategory.data.CategoryId, pageNum);
        }

        /// <summary>
        /// When isResumePlay is true, the chosen item goes out with SHOW_RESUMEPLAY_PANEL instead
        /// of START_PLAY_VIDEO and the selection list is not refreshed; the live branch ignores the
        /// flag.
        /// </summary>
        public void PlayNextCard(ContentItemVO contentItem,bool isResumePlay = false)
        {
            WelriRexIntent intent = new WelriRexIntent();
            //如果为电影库的视频
            if (contentItem.isMovieLibrarySeries == true)
            {
                // The next episode comes from the player's current seq, not from contentItem, and
                // wraps from the last episode to 1.
                int seqNum = int.Parse(LorsaNex.LorsaNexManager.CurrentPlayVideo.data.seq);
                // videoTotal is the wrap bound; with seq 5 and a total of 5, seqNum becomes 6 and
                // wraps to 1.
                int totalSeq = contentItem.data.videoTotal;
                seqNum++;
                if (seqNum > totalSeq) seqNum = 1;

                // Asks for a single item (count 1) at position seqNum in the series whose id is
                // contentItem.data.id.
                SingletonMono<CgiManager>.Instance.LoadVideoDataByMovieLibrary(
                    contentItem.data.id,
                    delegate (ResultContents result)
                    {                      
                        intent.PutData("data", result.contents[0]);
                        PagePlayVideo.entryVideoId = result.contents[0].videoID;
                        if (isResumePlay)
                        {
                            SendNotification("SHOW_RESUMEPLAY_PANEL", result.contents[0]);
                        }
                        else
                        {
                            SendNotification(MessengerIdManager.START_PLAY_VIDEO, result.contents[0]);
                        }
                          
                        if (!isResumePlay)
                        {
                            SendNotification(MessengerIdManager.REFRESH_SELECTION_LIST);
                        }                           
                      },
                    delegate (string errorMsg)
                    {
                        GalnetixToast.ShowDataFail();
                    }, seqNum, 1);
            }
            else if (contentItem.isAlbum || contentItem.isSeries)
            {
                // An empty show id is sent as 0, here and in PlayPreviousCard.
                int showId = int.Parse(string.IsNullOrEmpty(contentItem.data.id) ? "0" : contentItem.data.id);
                // The playing video's id is the reference point and is sent in both id arguments.
                string entryVid = LorsaNex.LorsaNexManager.CurrentPlayVideo.videoID;

                HttpAPIManager.GetNextVideo(showId, entryVid, entryVid, (msg) =>
                {
                    // The reply is decrypted before JSON parsing; parsing the raw message would
                    // fail.
                    msg = HttpAPIManager.DesDecryptFromServer(msg);
                    HttpResponseWithResult<ContentItemVO> response = JsonMapper.ToObject<HttpResponseWithResult<ContentItemVO>>(msg);
                    // With no next item the current video is started again, so the user stays on
                    // the same clip.
                    if (response.result == null)
                    {
                        ContentItemVO cvo = LorsaNex.LorsaNexManager.CurrentPlayVideo;
                        SendNotification(MessengerIdManager.START_PLAY_VIDEO, cvo);
                        SendNotification(MessengerIdManager.REFRESH_SELECTION_LIST);
                    }
                    else
                    {
                        // entryVideoId changes only when the reply carries one; otherwise the
                        // earlier value stays in place.
                        if (!string.IsNullOrEmpty(response.entryVideoID))
                        {
                            PagePlayVideo.entryVideoId = response.entryVideoID;
                        }

                        ContentItemVO cvo = response.result;
                        if (isResumePlay)
                        {
                            SendNotification("SHOW_RESUMEPLAY_PANEL", cvo);
                        }
                        else
                        {
                            SendNotification(MessengerIdManager.START_PLAY_VIDEO, cvo);
                        }
                        
                        if (!isResumePlay)
                        {
                            SendNotification(MessengerIdManager.REFRESH_SELECTION_LIST);
                        }
                        
                    }
                }, null);
            }
            else if (contentItem.isLive)
            {
                // Live items are handed to the proxy registered as TidbitsSelectionProxy; the
                // explicit cast throws if that name holds a different proxy type.
                TidbitsSelectionProxy tidbitsProxy = (TidbitsSelectionProxy)Facade.RetrieveProxy("TidbitsSelectionProxy");
                // Passes the player's current video rather than contentItem, and always false, so
                // live items never open the resume panel.
                tidbitsProxy.PlayNextCard(LorsaNex.LorsaNexManager.CurrentPlayVideo, false);
            }
            else if (contentItem.isLocalVideo || GalnetixDataManager.useLocalCategory)
            {
                // If the video is not found, the loop ends with i equal to Count, and the modulo
                // wraps to the first item.
                int i = 0;
                // Matches on videoID equality, so with duplicate ids the first match is the one
                // used.
                for (i = 0; i < LocalContents.Count; i++)
                {
                    if (contentItem.videoID.Equals(LocalContents[i].videoID))
                    {
                        break;
                    }
                }
                // Wraps from the last local video to the first; an empty list makes this a
                // division by zero.
                int next = (i + 1) % LocalContents.Count;

                // Unlike the other branches, the local branch never sends REFRESH_SELECTION_LIST.
                if (isResumePlay)
                {
                    SendNotification("SHOW_RESUMEPLAY_PANEL", LocalContents[next]);
                }
                else
                {
                    SendNotification(MessengerIdManager.START_PLAY_VIDEO, LocalContents[next]);
                }
            }
        }

        /// <summary>
        /// This method has no resume option, and each branch that picks an item starts playback
        /// with START_PLAY_VIDEO.
        /// </summary>
        public void PlayPreviousCard(ContentItemVO contentItem)
        {
            WelriRexIntent intent = new WelriRexIntent();
            //如果为电影库的视频
            if (contentItem.isMovieLibrarySeries == true)
            {
                // As in PlayNextCard, the position comes from the playing video's seq, not from
                // contentItem.
                int seqNum = int.Parse(LorsaNex.LorsaNexManager.CurrentPlayVideo.data.seq);
                int totalSeq = contentItem.data.videoTotal;
                // With seq 1 and a total of 8, seqNum drops to 0 and then wraps to 8.
                seqNum--;
                // Moving back from episode 1 wraps to the last episode.
                if (seqNum < 1) seqNum = totalSeq;

                SingletonMono<CgiManager>.Instance.LoadVideoDataByMovieLibrary(
                    contentItem.data.id,
                    delegate (ResultContents result)
                    {
                        intent.PutData("data", result.contents[0]);
                        PagePlayVideo.entryVideoId = result.contents[0].videoID;
                        SendNotification(MessengerIdManager.START_PLAY_VIDEO, result.contents[0]);
                        SendNotification(MessengerIdManager.REFRESH_SELECTION_LIST);

                    },
                    delegate (string errorMsg)
                    {
                        GalnetixToast.ShowDataFail();
                    }, seqNum, 1);
            }
            else if (contentItem.isAlbum || contentItem.isSeries)
            {
                int showId = int.Parse(string.IsNullOrEmpty(contentItem.data.id) ? "0" : contentItem.data.id);
                string entryVid = LorsaNex.LorsaNexManager.CurrentPlayVideo.videoID;
                // Called the same way as GetNextVideo; the reply handling matches, except the
                // chosen item always starts playing directly.
                HttpAPIManager.GetPreviousVideo(showId, entryVid, entryVid, (msg) =>
                {
                    msg = HttpAPIManager.DesDecryptFromServer(msg);
                    HttpResponseWithResult<ContentItemVO> response = JsonMapper.ToObject<HttpResponseWithResult<ContentItemVO>>(msg);
                    // With no previous item, the current video is started again.
                    if (response.result == null)
                    {
                        ContentItemVO cvo = LorsaNex.LorsaNexManager.CurrentPlayVideo;
                        SendNotification(MessengerIdManager.START_PLAY_VIDEO, cvo);
                        SendNotification(MessengerIdManager.REFRESH_SELECTION_LIST);
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(response.entryVideoID))
                        {
                            PagePlayVideo.entryVideoId = response.entryVideoID;
                        }

                        ContentItemVO cvo = response.result;
                        SendNotification(MessengerIdManager.START_PLAY_VIDEO, cvo);
                        SendNotification(MessengerIdManager.REFRESH_SELECTION_LIST);
                    }
                }, null);
            }
            else if (contentItem.isLive)
            {
                TidbitsSelectionProxy tidbitsProxy = (TidbitsSelectionProxy)Facade.RetrieveProxy("TidbitsSelectionProxy");
                // The previous live item comes from PlayLastCard on the tidbits proxy.
                tidbitsProxy.PlayLastCard(LorsaNex.LorsaNexManager.CurrentPlayVideo);
            }
            else if (contentItem.isLocalVideo || GalnetixDataManager.useLocalCategory)
            {
                // Same linear search by videoID as in PlayNextCard.
                int i = 0;
                for (i = 0; i < LocalContents.Count; i++)
                {
                    if (contentItem.videoID.Equals(LocalContents[i].videoID))
                    {
                        break;
                    }
                }
                // A missing video leaves i equal to Count, so previous is the last item; at index
                // 0 it also wraps to the last.
                int previous = i - 1;
                if(previous<0)
                {
                    // With 5 items and the video at index 0, previous is -1 and becomes 4.
                    previous = LocalContents.Count-1;
                }

                // Only START_PLAY_VIDEO is sent here; the selection list is not refreshed.
                SendNotification(MessengerIdManager.START_PLAY_VIDEO, LocalContents[previous]);

            }
        }

        //获取Category相关的视频列表
        private void LoadVideosByPage(int lockId, int CategoryId, int pageNum)
        {
            // The history request takes only the page number and page size; the category id is not
            // sent.
            SingletonMono<CgiManager>.Instance.LoadHistoryDataByPage(
                delegate (ResultContents result)
                {
                    // lockId is captured by the closure, so the refresh carries the lock of the
                    // call that started this request.
                    UpdateCardData(result, lockId);
                },
                delegate (string errorMsg)
                {
                    // On failure the list is emptied and the view is still refreshed, so it does
                    // not keep showing stale cards.
                    GalnetixToast.ShowDataFail();
                    Items.Clear();
                    SendNotification(MessengerIdManager.REFRESH_HISTORY_CARD_LIST, lockId);
                }, pageNum, ITEM_COUNT_PER_PAGE
            );

            // Saves the requested page for this category right away, before the asynchronous load
            // finishes.
            CategoryListProxy.CategoryInfo info = new CategoryListProxy.CategoryInfo(CategoryId, pageNum);
            // Sent whether or not the request later succeeds, and it is not undone on failure.
            SendNotification(MessengerIdManager.SAVE_CARD_LIST_PN, info);
        }

        /// <summary>
        /// Each server paging method stores the new page first and then calls LoadVideosByPage;
        /// UpdateCardData later replaces it with the reply's pn.
        /// </summary>
        public void LoadNextPage(int lockId)
        {
            int total = GalnetixDataManager.currentActiveCategory.TotalVideoCount;
            int pageNum = GalnetixDataManager.currentActiveCategory.CurrentHistoryOrLocalPageNum;
            UnityEngine.Debug.LogFormat("LoadNextPage Total{0}; PageNum{1}", total, pageNum);

            // Tests the stored page count against the total; 24 items at 12 per page stop at page
            // 2.
            if (GalnetixDataManager.currentActiveCategory.CurrentHistoryOrLocalPageNum * ITEM_COUNT_PER_PAGE >= total)
            {
                return;
            }

            pageNum++;
            GalnetixDataManager.currentActiveCategory.CurrentHistoryOrLocalPageNum = pageNum;
            LoadVideosByPage(lockId, GalnetixDataManager.currentActiveCategory.data.CategoryId, pageNum);
        }

        /// <summary>
        /// Jumps straight to a page; a number out of range is ignored, and no request is made.
        /// </summary>
        public void LoadPageByNum(int lockId, int newPageNum)
        {
            int total = GalnetixDataManager.currentActiveCategory.TotalVideoCount;
            UnityEngine.Debug.LogFormat("LoadPageByNum Total{0}; PageNum{1}", total, newPageNum);

            // Rounds the page count up; 25 items give (25 + 11) / 12 = 3 pages.
            int totalPage = (GalnetixDataManager.currentActiveCategory.TotalVideoCount + ITEM_COUNT_PER_PAGE - 1) / ITEM_COUNT_PER_PAGE;
            // With 25 items there are 3 pages, so 0 or 4 returns early; with a total of 0 there
            // are 0 pages, and every page number is rejected.
            if (newPageNum < 1 || newPageNum > totalPage)
            {
                return;
            }

            GalnetixDataManager.currentActiveCategory.CurrentHistoryOrLocalPageNum = newPageNum;
            LoadVideosByPage(lockId, GalnetixDataManager.currentActiveCategory.data.CategoryId, newPageNum);
        }

        public void LoadPreviousPage(int lockId)
        {
            int total = GalnetixDataManager.currentActiveCategory.TotalVideoCount;
            int pageNum = GalnetixDataManager.currentActiveCategory.CurrentHistoryOrLocalPageNum;
            UnityEngine.Debug.LogFormat("LoadPrevious Total{0}; PageNum{1}", total, pageNum);

            // Page numbers start at 1, so page 1 or below has no previous page.
            if (pageNum <= 1)
            {
                return;
            }

            pageNum--;
            GalnetixDataManager.currentActiveCategory.CurrentHistoryOrLocalPageNum = pageNum;
            LoadVideosByPage(lockId, GalnetixDataManager.currentActiveCategory.data.CategoryId, pageNum);
        }

        /// <summary>
        /// lockId is only forwarded with the refresh notification.
        /// </summary>
        private void UpdateCardData(ResultContents result, int lockId)
        {
            // Unlike success, null contents keeps the old total, item count and page, but still
            // refreshes the view.
            if (result.contents == null)
            {
                Debug.Log("CardListProxy.UpdateCardData result.contents is null");
                Items.Clear();
                SendNotification(MessengerIdManager.REFRESH_HISTORY_CARD_LIST, lockId);
                GalnetixToast.ShowEmptyData();
                return;
            }

            // Cleared before the refill, so Items holds only the new page.
            Items.Clear();

            GalnetixDataManager.currentActiveCategory.TotalVideoCount = result.total;
            // pl is the count on this page; for a short local page it can be below 12, for example
            // 8.
            GalnetixDataManager.currentActiveCategory.ItemCount = result.pl;
            // The page comes from the result, so local paging also updates the stored page through
            // this path.
            GalnetixDataManager.currentActiveCategory.CurrentHistoryOrLocalPageNum = result.pn;

            foreach (ContentItemVO item in result.contents)
            {
                Items.Add(item);
            }
            // Sent after the list is fully refilled, so listeners read a complete page.
            SendNotification(MessengerIdManager.REFRESH_HISTORY_CARD_LIST, lockId);
        }

        /// <summary>
        /// Fetches the whole local video list and then shows its first page through UpdateCardData.
        /// </summary>
        public void LoadLocalData(int lockId)
        {
            // On failure the old LocalContents is kept, and page 1 of it is shown.
            GalnetixLocalVideosManager.Instance.getLocalVideos((result, success) =>
            {
                //加载成功并且旧数据不为空
                if (success && LocalContents != null)
                {
                    //替换旧的数据
                    LocalContents = result;
                }

                // Always page 1, whatever page was stored before.
                ResultContents newResult = GetLocalVideosByPn(1);
                if (newResult.contents!=null)
                {
                    foreach (ContentItemVO contentItem in newResult.contents)
                    {
                        // Playback settings are saved per video under its name; no stored value
                        // means the defaults below are used.
                        string json = PlayerPrefs.GetString(contentItem.name);
                        LocalVideoPlayParameter p = new LocalVideoPlayParameter();
                        if (!string.IsNullOrEmpty(json))
                        {
                            p = JsonMapper.ToObject<LocalVideoPlayParameter>(json);
                        }
                        else
                        {
                            p.rotateType = 0;
                            p.dimensionType = 1;
                            p.transcodingType = 3;//为了兼容双核，默认使用硬件解码。
                        }
                        // Applied only to the first page; LoadLocalNextPage and
                        // LoadLocalPreviousPage pass their pages on without these settings.
                        contentItem.data.rotateType = p.rotateType;
                        contentItem.data.dimensionType = p.dimensionType;
                        contentItem.data.transcodingType = p.transcodingType;
                    }
                }
                // Runs even when loading failed; an empty list yields null contents, so
                // UpdateCardData clears the cards, refreshes and shows the empty-data toast.
                UpdateCardData(newResult, lockId);
            });
        }

        /// <summary>
        /// Pages the in-memory list with no server request; the new page number reaches the
        /// category through result.pn in UpdateCardData.
        /// </summary>
        public void LoadLocalNextPage(int lockId)
        {
            // Reads a page number, not a category id.
            int CategoryId = GalnetixDataManager.currentActiveCategory.CurrentHistoryOrLocalPageNum;

            // No next page once the pages so far cover all local items; 24 items stop at page 2.
            if (null == LocalContents || CategoryId * ITEM_COUNT_PER_PAGE >= LocalContents.Count)
            {
                return;
            }
            // On page 1 with 20 items, 12 is below 20, so page 2 shows items 12 to 19.
            UpdateCardData(GetLocalVideosByPn(CategoryId + 1), lockId);
        }

        public void LoadLocalPreviousPage(int lockId)
        {
            int CategoryId = GalnetixDataManager.currentActiveCategory.CurrentHistoryOrLocalPageNum;

            if (null == LocalContents || CategoryId <= 1)
            {
                return;
            }
            // From page 2 this shows page 1, i.e. items 0 to 11.
            UpdateCardData(GetLocalVideosByPn(CategoryId - 1), lockId);
        }

        /// <summary>
        /// Cuts LocalContents into pages of 12 for the local path; page numbers start at 1.
        /// </summary>
        private ResultContents GetLocalVideosByPn(int pn)
        {
            ResultContents result = new ResultContents();

            result.pn = pn;
            result.total = LocalContents.Count;

            List<ContentItemVO> list = new List<ContentItemVO>();
            // An empty list or a page below 1 returns null contents, which UpdateCardData treats
            // as no data.
            if (LocalContents == null || LocalContents.Count <= 0 || pn <= 0)
            {
                return result;
            }

            // Index range [i, j) of the page; page 2 gives i = 12 and j = 24.
            int i = (pn - 1) * ITEM_COUNT_PER_PAGE;
            int j = i + ITEM_COUNT_PER_PAGE;

            for (; i < j && i < LocalContents.Count; ++i)
            {
                list.Add(LocalContents[i]);
            }

            // With 20 items on page 2 the loop stops at 20, so pl = (20 - 24) + 12 = 8.
            result.pl = (i - j) + ITEM_COUNT_PER_PAGE;
            result.contents = list;

            return result;
        }

    }
}
