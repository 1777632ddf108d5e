/*
 * Loads the highlight clips for one content item in a single request of page 1 with size 20, and
 * keeps every clip in the base Proxy's Data list, exposed as receiveContents. Items is a separate
 * list holding only the clips of the current page, two at a time. UpdateCardData tags each clip
 * with its position and fills page 1. flipUpdateData then slices receiveContents for any later
 * page. Both paths send REFRESH_LIVE_PREVIEW_WONDERFUL_CLIPS_LIST after changing Items, except
 * when flipUpdateData is asked for a page past the end.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;

namespace WelriRex
{
    public class LivePreviewWonderfulClipsProxy : Proxy, IProxy
    {
        public new const string NAME = "LivePreviewWonderfulClipsProxy";

        public const int WONDERFUL_CLIPS_ITEM_COUNT_PER_PAGE = 2;   //每页视频精彩片段item数量
        public const int LIST_ITEM_COUNT_PER_PAGE = 10;   //每页缩略图item数量

        /// <summary>
        /// The full set of clips from the last reply. Items draws its visible slice from here.
        /// </summary>
        public IList<ContentItemVO> receiveContents
        {
            get
            {
                return (IList<ContentItemVO>)Data;
            }
        }

        public int CurrentPage;
        public IList<ContentItemVO> Items = new List<ContentItemVO>();
        public int Total = 0;
        /// <summary>
        /// Ceiling of Total / 2. For example, 5 clips give (5 - 1) / 2 + 1 = 3 pages, and 0 clips
        /// give 1, because -1 / 2 truncates to 0.
        /// </summary>
        public int VideoWonderfulClipsPageCount//视频精彩片段总页数
        {
            get
            {
                return (Total - 1) / WONDERFUL_CLIPS_ITEM_COUNT_PER_PAGE + 1;
            }
        }

        private string entryVideoID = string.Empty;

        public LivePreviewWonderfulClipsProxy()
            : base(NAME, new List<ContentItemVO>())
        {
        }

        public void LoadWonderfulClipsByPage(ContentItemVO content)
        {             
            // The clip list is looked up through content.data.previewRecommend. Errors are only
            // logged, so earlier clips and Items stay as they were.
            SingletonMono<CgiManager>.Instance.LoadWonderfulClipsByPage(content.data.previewRecommend, (result) =>
            {
                UpdateCardData(result);
            }, (errorMsg) =>
            {
                UnityEngine.Debug.LogError(errorMsg);
            }, 1 , 20);
        }

        void UpdateCardData(ResultContents result)
        {
            if (result.contents == null)
            {
                UnityEngine.Debug.Log("WonderfulClipsProxy.UpdateCardData result.contents is null");
                // Both lists are emptied and the refresh is still sent, so the view redraws as
                // empty. CurrentPage and Total keep their old values.
                receiveContents.Clear();
                Items.Clear();
                SendNotification("REFRESH_LIVE_PREVIEW_WONDERFUL_CLIPS_LIST");            
                return;
            }

            receiveContents.Clear();
            Items.Clear();
            CurrentPage = 1;
            Total = result.contents.Count;
            for (int i = 0; i < result.contents.Count; i++)
            {
                // indexInVideoListOfClient records each clip's position in the full reply, which
                // stays valid after later page slicing.
                result.contents[i].data.isWonderfulClipsOfClient = true;
                result.contents[i].data.indexInVideoListOfClient = i;
                receiveContents.Add(result.contents[i]);
            }
            firstUpdateData();
            SendNotification("REFRESH_LIVE_PREVIEW_WONDERFUL_CLIPS_LIST");
        }

        void firstUpdateData()
        {
            // Takes at most two clips for page 1. One clip yields one item, and none yields an
            // empty Items.
            if (receiveContents.Count >= WONDERFUL_CLIPS_ITEM_COUNT_PER_PAGE)
            {
                for (int i = 0; i < WONDERFUL_CLIPS_ITEM_COUNT_PER_PAGE; i++)
                {
                    Items.Add(receiveContents[i]);
                }
            }
            else
            {
                for (int i = 0; i < receiveContents.Count; i++)
                {
                    Items.Add(receiveContents[i]);
                }
            }
        }

        public void flipUpdateData(int page)
        {
            Items.Clear();
            CurrentPage = page;
            Total = receiveContents.Count; 
            // Page n starts at index 2 * (n - 1). With 5 clips, page 3 starts at 4 and only index
            // 4 remains, so Items holds one clip.
            int startNum = WONDERFUL_CLIPS_ITEM_COUNT_PER_PAGE * (page - 1);
            // A page beyond the last leaves Items empty and returns before sending the refresh, so
            // listeners are not told.
            if (startNum >= receiveContents.Count)
            {
                return;
            }
            if (startNum + WONDERFUL_CLIPS_ITEM_COUNT_PER_PAGE <= receiveContents.Count)
            {
                for (int i = startNum; i < startNum + WONDERFUL_CLIPS_ITEM_COUNT_PER_PAGE; i++)
                {
                    Items.Add(receiveContents[i]);
                }
            }
            else
            {
                for (int i = startNum; i < receiveContents.Count; i++)
                {
                    Items.Add(receiveContents[i]);
                }
            }
            SendNotification("REFRESH_LIVE_PREVIEW_WONDERFUL_CLIPS_LIST");
        }
    }
}
