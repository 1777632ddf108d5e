/*
 * Fetches a category list for the giant-screen view through CgiManager.LoadGiantScreenCatData, but
 * only while PageTabCinema is the top page, and keeps the result in the base Proxy's Data list.
 * When a request fails, or the reply is empty, it shows the data-fail toast. If PageTabCinema is
 * still on top, it then schedules LoadCategoryData again after GlobalConfig.RETRY_TIME. A
 * non-empty reply refills Items, drops entries whose CategoryId is 76, and sends
 * UPDATE_CATEGIANTSREENCAT_LIST. LoadDataBreak is set whenever a load or retry is skipped because
 * another page is on top, and only a successful update clears it.
 */
using System.Collections.Generic;
using System.Collections;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;


namespace WelriRex
{
    public class GiantScreenCatProxy : Proxy, IProxy
    {
        public new const string NAME = "GiantScreenCatProxy";

        /// <summary>
        /// Set when a load or a scheduled retry finds PageTabCinema is not on top. Reset to false
        /// only after a non-empty reply.
        /// </summary>
        private bool _loadDataBreak = false;

        public GiantScreenCatProxy()
            : base(NAME, new List<ContentItemVO>())
        {	
        }

        /// <summary>
        /// Items casts Data, which is the list given to the base constructor, so both names refer
        /// to one list.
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
            if (WelriRexPage.IsTopPage<PageTabCinema>() == true)
            {
                // The trailing 1 and 5 are passed unchanged to LoadGiantScreenCatData.
                // UpdateCategoryData and LoadCategoryDataFail each hide the loading toast shown
                // next.
                SingletonMono<CgiManager>.Instance.LoadGiantScreenCatData(UpdateCategoryData, LoadCategoryDataFail,1,5);
                GalnetixToast.ShowLoading();
            }
            else
            {
                // No request and no retry are started. Only the flag records that the load did not
                // happen.
                _loadDataBreak = true;
            }
        }

        void LoadCategoryDataFail(string error)
        {
            Debug.LogError("====LoadCategoryData error");

            Debug.Log("====LoadCategoryDataFail GalnetixToast.HideLoading");
            GalnetixToast.HideLoading();
            GalnetixToast.ShowDataFail();

            if (WelriRexPage.IsTopPage<PageTabCinema>() == true)
            {
                // Each failure while PageTabCinema is on top schedules one more attempt, with no
                // upper bound on attempts.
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
        /// A null or empty list takes the failure route: the toast and the 5-second delayed
        /// reload.
        /// </summary>
        void UpdateCategoryData(IList<ContentItemVO> list)
        {
            Debug.Log("====UpdateCategoryData GalnetixToast.HideLoading");
            GalnetixToast.HideLoading();

            // Clearing comes before the null and count check, so Items is empty after any failed
            // or empty reply.
            Items.Clear();
            
            if (list != null && list.Count > 0)
            {
                GalnetixToast.HideDataFail();

                foreach (ContentItemVO info in list)
                {
                    // Entries with CategoryId 76 never reach Items, so Items can be shorter than
                    // the reply.
                    if (info.CategoryId == 76)
                    {
                        continue;
                    }
                    Items.Add(info);
                }

                _loadDataBreak = false;
                SendNotification("UPDATE_CATEGIANTSREENCAT_LIST");
            }
            else
            {
                // Passing null routes an empty reply through the same toast and retry path as a
                // request error.
                LoadCategoryDataFail(null);
            }
        }

        ContentItemVO GetRecommendCategory()
        {
            ContentItemVO itemVO = new ContentItemVO();
            itemVO.InitCategoryWithIdName("-1", "专辑");

            return itemVO;
        }
        #endregion

        /// <summary>
        /// Carries a category id, a page number and an optional lock id. With the two-argument
        /// constructor, lockId stays 0.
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
