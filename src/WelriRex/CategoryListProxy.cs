/*
 * Fetches a category list through CgiManager while PageTabPano360 is the top page, and keeps the
 * result in the list passed to the base Proxy as Data. A failed request, or a reply with no
 * entries, shows the data-fail toast. If PageTabPano360 is still on top, LoadCategoryData runs
 * again after GlobalConfig.RETRY_TIME. A non-empty reply replaces Items, leaves out entries whose
 * CategoryId is 76, and sends UPDATE_CATEGORY_LIST. LoadDataBreak becomes true whenever a load or
 * retry is skipped because another page is on top, and only a non-empty reply resets it.
 */
using System.Collections.Generic;
using System.Collections;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;


namespace WelriRex
{
    public class CategoryListProxy : Proxy, IProxy
    {
        public new const string NAME = "CategoryListProxy";

        /// <summary>
        /// True once a load or retry was dropped because PageTabPano360 was not the top page. Only
        /// a non-empty reply in UpdateCategoryData sets it back to false.
        /// </summary>
        private bool _loadDataBreak = false;

        public CategoryListProxy()
            : base(NAME, new List<ContentItemVO>())
        {	
        }

        /// <summary>
        /// Items is the same list object that the constructor hands to the base class as Data, so
        /// clearing or adding through Items changes Data.
        /// </summary>
        public IList<ContentItemVO> Items
        {
            get
			{
				return (IList<ContentItemVO>)Data;
			}
        }

        public bool LoadDataBreak
        {
            get
            {
                return _loadDataBreak;
            }
        }

        #region category

        public void LoadCategoryData()
        {
            if (WelriRexPage.IsTopPage<PageTabPano360>() == true)
            {
                // UpdateCategoryData is the success callback and LoadCategoryDataFail the error
                // callback, so both end the loading toast shown on the next line.
                SingletonMono<CgiManager>.Instance.LoadCategoryData(UpdateCategoryData, LoadCategoryDataFail);
                GalnetixToast.ShowLoading();
            }
            else
            {
                // Nothing is requested and nothing is queued here. The flag is the only record
                // that this load was skipped.
                _loadDataBreak = true;
            }
        }

        void LoadCategoryDataFail(string error)
        {
            Debug.LogError("====LoadCategoryData error");

            GalnetixToast.HideLoading();
            GalnetixToast.ShowDataFail();

            if (WelriRexPage.IsTopPage<PageTabPano360>() == true)
            {
                // There is no retry limit. Failures keep scheduling new loads for as long as
                // PageTabPano360 stays on top.
                AsyncTask.StartCoroutineEx(DelayLoadCoroutine());
            }
            else
            {
                _loadDataBreak = true;
            }
        }

        IEnumerator DelayLoadCoroutine()
        {
            yield return new WaitForSeconds(GlobalConfig.RETRY_TIME);
            LoadCategoryData();
        }

        /// <summary>
        /// An empty or null list counts as a failure and takes the failure route: the toast and
        /// the 5-second delayed reload.
        /// </summary>
        void UpdateCategoryData(IList<ContentItemVO> list)
        {
            GalnetixToast.HideLoading();

            // Items is cleared before the reply is checked, so a failed or empty reply also leaves
            // Items empty until a later success.
            Items.Clear();
            
            if (list != null && list.Count > 0)
            {
                GalnetixToast.HideDataFail();

                foreach (ContentItemVO info in list)
                {
                    // Entries with CategoryId 76 are skipped. A reply of 10 entries with one such
                    // entry leaves 9 in Items.
                    if (info.CategoryId == 76)
                    {
                        continue;
                    }
                    Items.Add(info);
                }

                _loadDataBreak = false;
                SendNotification("UPDATE_CATEGORY_LIST");
            }
            else
            {
                LoadCategoryDataFail(null);
            }
        }

        ContentItemVO GetRecommendCategory()
        {
            ContentItemVO itemVO = new ContentItemVO();
            itemVO.InitCategoryWithIdName("-1", "测试切流");

            return itemVO;
        }
        #endregion

        /// <summary>
        /// Holds a category id, a page number and an optional lock id. The two-argument constructor
        /// leaves lockId at its default of 0.
        /// </summary>
        public class CategoryInfo
        {
            public ContentItemVO data;
            private int CategoryId;
            private int CategoryPn;
            private int lockId;

            public CategoryInfo(int id, int pn, int lockId)
            {
                this.CategoryId = id;
                this.CategoryPn = pn;
                this.lockId = lockId;
            }

            public CategoryInfo(int id, int pn)
            {
                this.CategoryId = id;
                this.CategoryPn = pn;
            }

            public int LockId
            {
                get
                {
                    return this.lockId;
                }
            }

            public void SetCategoryId(int id)
            {
                this.CategoryId = id;
            }

            public int GetCategoryId()
            {
                return this.CategoryId;
            }

            public void SetCategoryPn(int pn)
            {
                this.CategoryPn = pn;
            }

            public int GetCategoryPn()
            {
                return this.CategoryPn;
            }
        }
    }
}
