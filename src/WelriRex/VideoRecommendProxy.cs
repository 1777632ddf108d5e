/*
 * Loads recommended items through CgiManager in three ways, by channel and module, by channel and
 * video, or by category and show, each asking for one page of RECOMMEND_ITEM_COUNT_PER_PAGE items.
 * Every response goes to UpdateCardData, which replaces the list held as the proxy's Data
 * (receiveContents) and fills Items with its first six. flipUpdateData later cuts a 1-based page
 * of six out of receiveContents for display. Each fetch outcome, whether success, null contents or
 * request error, ends with REFRESH_RECOMMEND_LIST, so listeners can reread Items and Total after
 * it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WelriRex
{
    /// <summary>
    /// Holds recommended items fetched six per request and shows them a page at a time.
    /// </summary>
    public class VideoRecommendProxy : PureMVC.Patterns.Proxy
    {
        public new const string NAME = "VideoRecommendProxy";
        public const int RECOMMEND_ITEM_COUNT_PER_PAGE = 6;
        public const int LIST_ITEM_COUNT_PER_PAGE = 5;
        private string entryVideoID = string.Empty;
        public int CurrentPage;
        public int Total;
        /// <summary>
        /// The page on display, refilled from receiveContents by firstUpdateData and
        /// flipUpdateData.
        /// </summary>
        public IList<ContentItemVO> Items = new List<ContentItemVO>();

        public VideoRecommendProxy() : base(NAME, new List<ContentItemVO>())
        {
        }

        public int VideoRecommendPageCount
        {
            // Ceiling division by 6; 13 items gives 3 pages.
            get { return ((Total - 1) / RECOMMEND_ITEM_COUNT_PER_PAGE) + 1; }
        }

        /// <summary>
        /// The List given to the base constructor; each load clears and refills it in place.
        /// </summary>
        public IList<ContentItemVO> receiveContents
        {
            get { return (IList<ContentItemVO>)Data; }
        }

        /// <summary>
        /// CgiManager takes moduleId right after channelId and before the callbacks, while this
        /// method takes it last.
        /// </summary>
        public void LoadRecommendsSeriesByPage(int channelId, int pageNum, int moduleId)
        {
            CgiManager.CallbackGetVideosOfCategory callback = (ResultContents result) =>
            {
                UpdateCardData(result);
            };

            OnRequestError error = (string errorMsg) =>
            {
                // Both lists are emptied on failure, but Total and CurrentPage keep their earlier
                // values.
                receiveContents.Clear();
                Items.Clear();
                SendNotification("REFRESH_RECOMMEND_LIST");
            };

            SingletonMono<CgiManager>.Instance.LoadRecommendSeriesByPage(channelId, moduleId, callback, error, pageNum, RECOMMEND_ITEM_COUNT_PER_PAGE);
            // The CategoryInfo object is created but not used.
            CategoryListProxy.CategoryInfo mCategoryInfo = new CategoryListProxy.CategoryInfo(channelId, pageNum);
        }

        /// <summary>
        /// Same flow as LoadRecommendsSeriesByPage, keyed by videoID instead of moduleId.
        /// </summary>
        public void LoadRecommendsVideoByPage(int channelId, int pageNum, string videoID)
        {
            CgiManager.CallbackGetVideosOfCategory callback = (ResultContents result) =>
            {
                UpdateCardData(result);
            };

            OnRequestError error = (string errorMsg) =>
            {
                receiveContents.Clear();
                Items.Clear();
                SendNotification("REFRESH_RECOMMEND_LIST");
            };


            SingletonMono<CgiManager>.Instance.LoadRecommendCommonVideoByPage(channelId, videoID, callback, error, pageNum, RECOMMEND_ITEM_COUNT_PER_PAGE);
            CategoryListProxy.CategoryInfo mCategoryInfo = new CategoryListProxy.CategoryInfo(channelId, pageNum);
        }

        /// <summary>
        /// Library variant of the same flow, keyed by CategoryId and showId.
        /// </summary>
        public void LoadRecommendsLibraryByPage(int CategoryId,int pageNum,string showId){
            CgiManager.CallbackGetVideosOfCategory callback = (ResultContents result) => {
                UpdateCardData(result);
            };

            OnRequestError error = (string errorMsg) =>{
                receiveContents.Clear();
                Items.Clear();
                SendNotification("REFRESH_RECOMMEND_LIST");
            };

            SingletonMono<CgiManager>.Instance.LoadRecommendLibraryByPage(CategoryId, showId, callback, error, pageNum, RECOMMEND_ITEM_COUNT_PER_PAGE);
            CategoryListProxy.CategoryInfo mCategoryInfo = new CategoryListProxy.CategoryInfo(CategoryId, pageNum);
        }

        private void UpdateCardData(ResultContents result)
        {
            // Only a null list counts as failure; an empty list takes the normal path with Total
            // 0.
            if (result.contents == null)
            {
                // 获取相关推荐失败，给出一个空列表，防止逻辑卡死
                Debug.Log("VideoReommendProxy.UpdateCardData result.contents is null");
                receiveContents.Clear();
                Items.Clear();
                SendNotification("REFRESH_RECOMMEND_LIST");
                return;
            }

            // Each response replaces the earlier items, so loading page 2 drops page 1's items
            // rather than adding to them.
            receiveContents.Clear();
            Items.Clear();
            // A new result always resets the view to page 1.
            CurrentPage = 1;
            Total = result.contents.Count;
            for (int i = 0; i < result.contents.Count; ++i)
            {
                receiveContents.Add(result.contents[i]);
            }
            firstUpdateData();
            SendNotification("REFRESH_RECOMMEND_LIST");
        }

        private void firstUpdateData()
        {
            // Takes the smaller of 6 and the count: 6 items gives all 6, 4 gives 4, and 0 leaves
            // Items empty.
            if (receiveContents.Count >= RECOMMEND_ITEM_COUNT_PER_PAGE)
            {
                for (int i = 0; i < RECOMMEND_ITEM_COUNT_PER_PAGE; ++i)
                {
                    Items.Add(receiveContents[i]);
                }
            }
            else
            {
                for (int i = 0; i < receiveContents.Count; ++i)
                {
                    Items.Add(receiveContents[i]);
                }
            }
        }

        /// <summary>
        /// page must be 1 or more; page 0 makes start -6, which passes the range check below, and
        /// the loop then indexes out of range.
        /// </summary>
        public void flipUpdateData(int page)
        {
            Items.Clear();
            CurrentPage = page;
            Total = receiveContents.Count;
            // Pages are 1-based; page 2 starts at index 6.
            int start = RECOMMEND_ITEM_COUNT_PER_PAGE * (page - 1);
            if (start >= receiveContents.Count)
            {
                // Out-of-range pages leave Items empty and send no refresh.
                return;
            }
            // With 13 items, page 3 starts at index 12 and takes only that one item.
            if (start + RECOMMEND_ITEM_COUNT_PER_PAGE <= receiveContents.Count)
            {
                for (int i = start; i < start + RECOMMEND_ITEM_COUNT_PER_PAGE; ++i)
                {
                    Items.Add(receiveContents[i]);
                }
            }
            else
            {
                for (int i = start; i < receiveContents.Count; ++i)
                {
                    Items.Add(receiveContents[i]);
                }
            }

            SendNotification("REFRESH_RECOMMEND_LIST");
        }
    }
}
