/*
 * Pages a video card list five items at a time for the category held in
 * GalnetixDataManager.currentActiveCategory. Remote paging first writes the new page number into
 * that shared category. It then asks CgiManager for the page through one of three endpoints,
 * chosen by the category id and the cinema or history flags. Replies and local slices both go
 * through UpdateCardData. UpdateCardData refills Items, copies total, page size and page number
 * back into currentActiveCategory, and sends REFRESH_GIANTCARD_LIST with the caller's lockId. The
 * local variants slice LocalContents in memory instead of making a request.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;

namespace WelriRex
{
    public class GiantScreenProxy : Proxy, IProxy
    {
        public new const string NAME = "GiantScreenProxy";

        /// <summary>
        /// Page size for both remote requests and local slicing. GetLocalVideosByPn writes the same
        /// value as a literal 5.
        /// </summary>
        public const int ITEM_COUNT_PER_PAGE = 5;   //每页item数量
        private IList<ContentItemVO> LocalContents = new List<ContentItemVO>();


        public GiantScreenProxy()
            : base(NAME, new List<ContentItemVO>())
        {
        }

        public IList<ContentItemVO> Items
        {
            get
            {
                return (IList<ContentItemVO>)Data;
            }
        }


        public void LoadLocalPreviousPage(int lockId)
        {
            // This reads the page currently shown. Stepping back from page 1 or lower does
            // nothing.
            int PageNum = GalnetixDataManager.currentActiveCategory.CurrentPageNum;
            if (LocalContents == null || PageNum <= 1)
            {
                return;
            }
            UpdateCardData(GetLocalVideosByPn(PageNum - 1), lockId);
        }

        public void LoadPreviousPage(int lockId)
        {

            int TotalVideoCount = GalnetixDataManager.currentActiveCategory.TotalVideoCount;
            int PageNum = GalnetixDataManager.currentActiveCategory.CurrentPageNum;

            Debug.LogFormat("LoadPrevious Total{0}; PageNum{1}", TotalVideoCount, PageNum);

            // Page 1 is the floor, so a request for the previous page of page 1 returns without
            // touching state.
            if (PageNum <= 1)
            {
                return;
            }

            PageNum--;

            // The page number is stored before the request is sent. When the reply arrives,
            // UpdateCardData overwrites it with result.pn.
            GalnetixDataManager.currentActiveCategory.CurrentPageNum = PageNum;
            LoadVideosByPage(lockId, GalnetixDataManager.currentActiveCategory.data.CategoryId, PageNum);
        }

        private ResultContents GetLocalVideosByPn(int pn)
        {
            // resultContents.total is the full local count. pl becomes the number of items
            // actually sliced, and contents stays null for an empty list or pn of 0 or below.
            ResultContents resultContents = new ResultContents();
            resultContents.pn = pn;
            resultContents.total = LocalContents.Count;
            List<ContentItemVO> list = new List<ContentItemVO>();

            if (LocalContents == null || LocalContents.Count <= 0 || pn <= 0)
            {
                return resultContents;
            }

            // Page pn covers indexes (pn-1)*5 up to (pn-1)*5+4. Page 2 of 7 local items starts at
            // 5, stops at index 7, and ends with startIndex 7 and LoadNumber 10.
            int startIndex = (pn - 1) * 5;
            int LoadNumber = startIndex + 5;
            for (; startIndex < LoadNumber && startIndex < LocalContents.Count; startIndex++)
            {
                list.Add(LocalContents[startIndex]);
            }

            // This equals the number of items added. For the page-2 example it is 7 - 10 + 5 = 2,
            // and for a full page it is 5.
            resultContents.pl = (startIndex - LoadNumber) + 5;
            resultContents.contents = list;
            return resultContents;
        }

        public void LoadCardData(int lockId, int pageNum)
        {
            // Jumps straight to pageNum without a range check. The reply's pn later replaces the
            // stored value.
            GalnetixDataManager.currentActiveCategory.CurrentPageNum = pageNum;          
            LoadVideosByPage(lockId, GalnetixDataManager.currentActiveCategory.data.CategoryId, pageNum);
        }

        void UpdateCardData(ResultContents result, int lockId)
        {
            // A reply without contents still clears Items and notifies listeners, so the view
            // shows an empty list alongside the empty-data toast.
            if (result.contents == null)
            {
                Debug.Log ("CardListProxy.UpdateCardData result.contents is null");
                Items.Clear();
                SendNotification("REFRESH_GIANTCARD_LIST", lockId);
                GalnetixToast.ShowEmptyData();
                return;
            }

            Items.Clear();
            // The shared category takes its total, page size and page number from the reply. Later
            // LoadNextPage bounds checks use these values.
            GalnetixDataManager.currentActiveCategory.TotalVideoCount = result.total;
            GalnetixDataManager.currentActiveCategory.ItemCount = result.pl;
            GalnetixDataManager.currentActiveCategory.CurrentPageNum = result.pn;
            foreach (ContentItemVO vo in result.contents)
            {
                Items.Add(vo);
            }
            // lockId travels with the notification so a listener can match the refresh to the
            // request that caused it.
            SendNotification("REFRESH_GIANTCARD_LIST", (object)lockId);
        }

        private void LoadVideosByPage(int lockId, int CategoryId, int pageNum)
        {           
            // A category id of -1 uses LoadCategoryDataOld with only the page and page size. The
            // other two branches pass the active category's id.
            if (CategoryId == -1) //左侧第一个推荐(经常刷新)
            {
                SingletonMono<CgiManager>.Instance.LoadCategoryDataOld((result) =>
                {
                    UpdateCardData(result, lockId);
                }, (errorMsg) =>
                {
                    // On error only the data-fail toast is shown. Items and the stored page number
                    // stay as they were, with no retry.
                    GalnetixToast.ShowDataFail();
                }, pageNum, ITEM_COUNT_PER_PAGE);
            }
            else if (GalnetixDataManager.useCinemaCategory == true || GalnetixDataManager.useHistoryCategory == true) //影院和历史记录
            {
                SingletonMono<CgiManager>.Instance.LoadVideoDataByPage(GalnetixDataManager.currentActiveCategory.data.CategoryId, (result) =>
                {
                    UpdateCardData(result, lockId);
                }, (errorMsg) =>
                {
                    GalnetixToast.ShowDataFail();
                }, pageNum, ITEM_COUNT_PER_PAGE);

                CategoryListProxy.CategoryInfo info = new CategoryListProxy.CategoryInfo(CategoryId, pageNum);
                // Only the cinema or history branch sends SAVE_CARD_LIST_PN, with a CategoryInfo
                // holding the id and requested page and a lockId of 0.
                SendNotification("SAVE_CARD_LIST_PN", info);
            }
            else if (CategoryId != -1)  //接CMS栏目
            {
                SingletonMono<CgiManager>.Instance.LoadVideoDataByCMS(GalnetixDataManager.currentActiveCategory.data.CategoryId, (result) =>
                {
                    UpdateCardData(result, lockId);
                }, (errorMsg) =>
                {
                    GalnetixToast.ShowDataFail();
                }, pageNum, ITEM_COUNT_PER_PAGE);

                // In this branch the CategoryInfo is built but not sent, so no SAVE_CARD_LIST_PN
                // goes out for CMS categories.
                CategoryListProxy.CategoryInfo info = new CategoryListProxy.CategoryInfo(CategoryId, pageNum);
            }
        }

        public void LoadLocalNextPage(int lockId)
        {
            int PageNum = GalnetixDataManager.currentActiveCategory.CurrentPageNum;
            if (LocalContents == null)
            {
                return;
            }
            // There is no upper bound here. A page past the end gives an empty slice with contents
            // set, so Items is cleared and pl is 0.
            UpdateCardData(GetLocalVideosByPn(PageNum + 1), lockId);
        }

        public void LoadNextPage(int lockId)
        {
            int TotalVideoCount = GalnetixDataManager.currentActiveCategory.TotalVideoCount;
            int PageNum = GalnetixDataManager.currentActiveCategory.CurrentPageNum;

            Debug.LogFormat("LoadNextPage Total{0}; PageNum{1}", TotalVideoCount, PageNum);

            // 获取全部的视频之后，就不要再请求了
            if (GalnetixDataManager.currentActiveCategory.CurrentPageNum * ITEM_COUNT_PER_PAGE >= TotalVideoCount)
            {
                return;
            }

            PageNum++;

            GalnetixDataManager.currentActiveCategory.CurrentPageNum = PageNum;
            LoadVideosByPage(lockId, GalnetixDataManager.currentActiveCategory.data.CategoryId, PageNum);
        }


    }
}
