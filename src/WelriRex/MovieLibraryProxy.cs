/*
 * Keeps the movie library's current page of cards and steps through pages and played episodes.
 * Paging state (page number, total, filter options, depot id) lives on
 * MovieLibrarySelectProxy.Instance. This proxy reads that state, moves the page, and asks
 * CgiManager for screening data. The reply writes page and total back, refills Items in place, and
 * sends a list-refresh notification. Previous and next play move a 1-based position that wraps
 * across TotalPlayVideoCount, then either fetch the episode at that position or fade straight into
 * the play page.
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
    /// 卡片显示区卡片列表数据
    /// </summary>
    public class MovieLibraryProxy : Proxy
    {
        /// <summary>
        /// Hides the base Proxy.NAME so the base constructor registers this proxy under its own
        /// name.
        /// </summary>
        public new const string NAME = "MovieLibraryProxy";
        /// <summary>
        /// Page size for local slicing, for page requests and for the last-page check in
        /// LoadNextPage.
        /// </summary>
        public const int ITEM_COUNT_PER_PAGE = 10;

        /// <summary>
        /// Source list for GetLocalVideosByPn; it starts empty.
        /// </summary>
        private IList<ContentItemVO> LocalContents = new List<ContentItemVO>();
        /// <summary>
        /// 1-based play position sent as the page number when fetching one library episode.
        /// </summary>
        private int currentPlayNum = 1;

        /// <summary>
        /// The fresh list passed as Data is the one Items exposes for the whole life of the proxy.
        /// </summary>
        public MovieLibraryProxy()
            : base(NAME, new List<ContentItemVO>())
        {
        }

        public IList<ContentItemVO> Items
        {
            // UpdateCardData clears and refills this same list, so anyone holding Items sees the
            // new page.
            get { return (IList<ContentItemVO>)Data; }
        }

        public void LoadLocalPreviousPage(int lockId)
        {
            int CategoryId = GalnetixDataManager.currentActiveCategory.CurrentPageNum;

            if (null == LocalContents || CategoryId <= 1)
            {
                return;
            }
        }

        public void LoadPreviousPage()
        {
            int total = MovieLibrarySelectProxy.Instance.TotalVideoCount;
            int pageNum = MovieLibrarySelectProxy.Instance.CurrentPageNum;
            UnityEngine.Debug.LogFormat("LoadPrevious Total{0}; PageNum{1}", total, pageNum);

            // Page 1 has no previous page, so nothing is requested.
            if (pageNum <= 1)
            {
                return;
            }

            pageNum--;
            // The decremented page is stored before the request; the reply later overwrites it
            // with the server's pn.
            MovieLibrarySelectProxy.Instance.CurrentPageNum = pageNum;
            LoadVideosByPage(MovieLibrarySelectProxy.Instance.CurrentSelectopions,
                            MovieLibrarySelectProxy.Instance.CurrentSelectContentItemVO.data.videoDepotId, MovieLibrarySelectProxy.Instance.CurrentPageNum);
        }

        private ResultContents GetLocalVideosByPn(int pn)
        {
            ResultContents result = new ResultContents();

            result.pn = pn;
            // total is the full local count, not the size of this page.
            result.total = LocalContents == null ? 0 : LocalContents.Count;

            List<ContentItemVO> list = new List<ContentItemVO>();
            // On an empty list or a page number below 1, only pn and total are set here.
            if (LocalContents == null || LocalContents.Count <= 0 || pn <= 0)
            {
                return result;
            }

            // For pn = 3 with 25 items, i = 20 and j = 30; the loop stops at 25, so pl = (25 - 30)
            // + 10 = 5. For pn = 4, i = 30 and no items are added, so pl = 0.
            int i = (pn - 1) * ITEM_COUNT_PER_PAGE;
            int j = i + ITEM_COUNT_PER_PAGE;

            for (; i < j && i < LocalContents.Count; ++i)
            {
                list.Add(LocalContents[i]);
            }

            result.pl = (i - j) + ITEM_COUNT_PER_PAGE;
            result.contents = list;

            return result;
        }

        public void LoadCardData(Dictionary<int, string> CurrentSelectopions, string CategoryId, int pageNum)
        {
            LoadVideosByPage(CurrentSelectopions, CategoryId, pageNum);
        }

        private void UpdateCardData(ResultContents result)
        {
            // A null contents clears the cards and shows the empty toast, but sends no refresh
            // notification.
            if (result.contents == null)
            {
                Debug.Log("CardListProxy.UpdateCardData result.contents is null");
                Items.Clear();
                GalnetixToast.ShowEmptyData();
                return;
            }

            // An empty but non-null list still clears Items and sends the refresh.
            Items.Clear();
            foreach (ContentItemVO item in result.contents)
            {
                Items.Add(item);
            }

            SendNotification(MessengerIdManager.REFRESH_CATE_MOVIELIBRARY_LIST);
        }



        private void LoadVideosByPage(Dictionary<int, string> CurrentSelectopions, string CategoryId, int pageNum)
        {
            // When the flag is off, nothing is requested and Items stays as it was.
            if (GalnetixDataManager.useMovieLibraryCategory == true)
            {
                // CurrentSelectopions must hold keys 0 to 4; the Dictionary indexer throws
                // KeyNotFoundException on a missing key.
                SingletonMono<CgiManager>.Instance.LoadMovieLibraryScreeningData(
                 CategoryId, CurrentSelectopions[0], CurrentSelectopions[1], CurrentSelectopions[2], CurrentSelectopions[3], CurrentSelectopions[4],
                    delegate (ResultContents result)
                    {
                        // The server's page and total replace the local values before the cards
                        // are rebuilt.
                        MovieLibrarySelectProxy.Instance.CurrentPageNum = result.pn;
                        MovieLibrarySelectProxy.Instance.TotalVideoCount = result.total;
                        UpdateCardData(result);
                    },
                    delegate (string errorMsg)
                    {
                        // On failure the page number already moved by the caller stays moved, and
                        // Items is unchanged.
                        GalnetixToast.ShowDataFail();
                    }, pageNum, ITEM_COUNT_PER_PAGE
                );
            }
        }

        public void LoadLocalNextPage(int lockId)
        {
            int CategoryId = GalnetixDataManager.currentActiveCategory.CurrentPageNum;

            if (null == LocalContents)
            {
                return;
            }
        }

        public void LoadNextPage()
        {
            int total = MovieLibrarySelectProxy.Instance.TotalVideoCount;
            int pageNum = MovieLibrarySelectProxy.Instance.CurrentPageNum;
            UnityEngine.Debug.LogFormat("LoadNextPage Total{0}; PageNum{1}", total, pageNum);

            // With total = 25, page 3 stops here (30 >= 25), while page 2 (20 < 25) goes on to
            // page 3.
            if (pageNum * ITEM_COUNT_PER_PAGE >= total)
            {
                return;
            }

            pageNum++;
            MovieLibrarySelectProxy.Instance.CurrentPageNum = pageNum;
            LoadVideosByPage(MovieLibrarySelectProxy.Instance.CurrentSelectopions,
                            MovieLibrarySelectProxy.Instance.CurrentSelectContentItemVO.data.videoDepotId, MovieLibrarySelectProxy.Instance.CurrentPageNum);
        }

        public void PlayPreviousCard(ContentItemVO cardItem)
        {
            // Stepping back from 1 gives 0, which wraps to the last position; with
            // TotalPlayVideoCount = 12 that is 12.
            currentPlayNum--;

            if (currentPlayNum == 0)
            {
                currentPlayNum = MovieLibrarySelectProxy.Instance.TotalPlayVideoCount;
            }

            // The passed card is stored as current before any fetch, even when the item that plays
            // comes from the reply.
            MovieLibrarySelectProxy.Instance.CurrentPlayContentItemVO = cardItem;
            WelriRexIntent intent = new WelriRexIntent();

            // Library videos are fetched with currentPlayNum as the page and a page size of 1, so
            // each reply holds just that position's episode.
            if (cardItem.isMovieLibraryVideo == true)
            {

                SingletonMono<CgiManager>.Instance.LoadVideoDataByMovieLibrary(
                    GalnetixDataManager.currentActiveCategory.data.data.id,
                    delegate (ResultContents result)
                    {
                        // An empty reply shows the data-fail toast; the seq is the episode's number.
                        if (result.contents == null || result.contents.Count == 0)
                        {
                            GalnetixToast.ShowDataFail();
                            return;
                        }
                        currentPlayNum = int.Parse(result.contents[0].data.seq);
                        intent.PutData("data", result.contents[0]);
                        PagePlayVideo.entryVideoId = result.contents[0].videoID;
                        // START_PLAY_VIDEO carries the fetched item, and the selection list is
                        // refreshed after it.
                        SendNotification(MessengerIdManager.START_PLAY_VIDEO, result.contents[0]);
                        SendNotification(MessengerIdManager.REFRESH_SELECTION_LIST);
                    },
                    delegate (string errorMsg)
                    {
                            // On failure currentPlayNum keeps its wrapped value, so the next press
                            // continues from there.
                            GalnetixToast.ShowDataFail();
                    }, currentPlayNum, 1);
            }
            else
            {
                // Other cards play the given item directly on the play page after a fade.
                intent.PutData("data", cardItem);
                GalnetixScreenFadeOut.FadeBlack2Black(() =>
                {
                    WelriRexPage.ShowPage<PagePlayVideo>(intent);
                    // entryVideoId is set inside the fade callback, after ShowPage is called.
                    PagePlayVideo.entryVideoId = cardItem.videoID;
                });
            }
        }

        public void PlayNextCard(ContentItemVO cardItem)
        {
            // With TotalPlayVideoCount = 12, stepping forward from 12 gives 13, which wraps to 1.
            currentPlayNum++;

            // Wraps to 1 past the total, so position TotalPlayVideoCount is the last requested.
            if (currentPlayNum > MovieLibrarySelectProxy.Instance.TotalPlayVideoCount)
            {
                currentPlayNum = 1;
            }

            MovieLibrarySelectProxy.Instance.CurrentPlayContentItemVO = cardItem;
            WelriRexIntent intent = new WelriRexIntent();

            if (cardItem.isMovieLibraryVideo == true)
            {

                SingletonMono<CgiManager>.Instance.LoadVideoDataByMovieLibrary(
                    GalnetixDataManager.currentActiveCategory.data.data.id,
                    delegate (ResultContents result)
                    {
                        if (result.contents == null || result.contents.Count == 0)
                        {
                            GalnetixToast.ShowDataFail();
                            return;
                        }
                        // The parsed seq resyncs the position with the episode the server
                        // returned; a non-numeric seq makes int.Parse throw.
                        currentPlayNum = int.Parse(result.contents[0].data.seq);
                        intent.PutData("data", result.contents[0]);
                        PagePlayVideo.entryVideoId = result.contents[0].videoID;
                        SendNotification(MessengerIdManager.START_PLAY_VIDEO, result.contents[0]);
                        SendNotification(MessengerIdManager.REFRESH_SELECTION_LIST);
                    },
                    delegate (string errorMsg)
                    {
                        GalnetixToast.ShowDataFail();
                    }, currentPlayNum, 1);
            }
            else
            {
                intent.PutData("data", cardItem);
                // The page opens only once the fade calls back.
                GalnetixScreenFadeOut.FadeBlack2Black(() =>
                {
                    WelriRexPage.ShowPage<PagePlayVideo>(intent);
                    PagePlayVideo.entryVideoId = cardItem.videoID;
                });

            }
        }
    }
}
