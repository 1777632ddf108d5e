/*
 * Holds one page of episode items for the selection UI. LoadSelectionsByPage fetches a page from
 * the movie-library or CMS loader. UpdateCardData then replaces the list, records the page and
 * total, gives each item its global list index, and sends REFRESH_SELECTION_LIST.
 */
using PureMVC.Patterns;
using System.Collections.Generic;

namespace WelriRex
{
    public class VideoSelectionProxy : Proxy
    {
        private string entryVideoID = string.Empty;//设置一下首次进入的视频id，避免不对应
        public const string NAME = "VideoSelectionProxy";
        /// <summary>
        /// Exposes the base Data list, created in the constructor, as the item list.
        /// </summary>
        new public IList<ContentItemVO> Items { get { return (IList<ContentItemVO>)Data; } }

        public const int SELECTION_ITEM_COUNT_PER_PAGE = 30;
        public const int LIST_ITEM_COUNT_PER_PAGE = 5;
        public int CurrentPage;
        public int Total;

        public VideoSelectionProxy() : base(NAME, new List<ContentItemVO>())
        {
        }

        public int VideoSelectionPageCount
        {
            get
            {
                // Ceiling division: Total 30 gives 29/30+1 = 1 page, and 31 gives 2; Total 0 also
                // gives 1, since -1/30 truncates to 0.
                return (Total - 1) / SELECTION_ITEM_COUNT_PER_PAGE + 1;
            }
        }

        public int VideoListPageCount
        {
            get
            {
                return (Total - 1) / LIST_ITEM_COUNT_PER_PAGE + 1;
            }
        }

        public void LoadSelectionsByPage(ContentItemVO content, int pageNum)
        {
            // 30 when the content needs video selection, else 5. The same size is passed to the
            // loader and to UpdateCardData's index math.
            int itemCount = content.needVideoSelection ? SELECTION_ITEM_COUNT_PER_PAGE : LIST_ITEM_COUNT_PER_PAGE;
            if (content.isMovieLibrarySeries)
            {
                SingletonMono<CgiManager>.Instance.LoadVideoDataByMovieLibrary(content.data.id, result =>
                {
                    UpdateCardData(result, itemCount);
                }, errorMsg =>
                    {
                        GalnetixToast.ShowDataFail();
                    }, pageNum, itemCount);
            }
            else
            {
                SingletonMono<CgiManager>.Instance.LoadVideoDataByCMS(content.CategoryId, result =>
                {
                    UpdateCardData(result, itemCount);
                }, errorMsg =>
                {
                    GalnetixToast.ShowDataFail();
                }, pageNum, itemCount);
            }
        }

        private void UpdateCardData(ResultContents result, int itemCount)
        {
            // Null contents still clear the list and send the refresh so the UI empties, then show
            // an empty-data toast; page and total keep their previous values.
            if (result.contents == null)
            {
                UnityEngine.Debug.Log("VideoSelectionProxy.UpdateCardData result.contents is null");
                Items.Clear();
                SendNotification("REFRESH_SELECTION_LIST");
                GalnetixToast.ShowEmptyData();
                return;
            }

            Items.Clear();
            CurrentPage = result.pn;
            Total = result.total;
            for (int i = 0; i < result.contents.Count; i++)
            {
                if (CurrentPage > 0)
                {
                    // Pages count from 1: on page 2 with size 30, item 0 gets index 30. A page of
                    // 0 or less leaves the index unset.
                    result.contents[i].data.indexInVideoListOfClient = i + (CurrentPage - 1) * itemCount;
                }
                Items.Add(result.contents[i]);
            }
            SendNotification("REFRESH_SELECTION_LIST");
        }
    }
}
