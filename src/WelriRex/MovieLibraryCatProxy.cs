/*
 * Requests the screening conditions of one movie library through CgiManager while PageMovieLibrary
 * is the top page, and keeps them in the public Items list rather than in the base Proxy's Data.
 * The content item passed to LoadCategoryData is saved, so a delayed retry repeats the request for
 * the same library. A failure, or an empty reply, shows the data-fail toast and schedules another
 * load after GlobalConfig.RETRY_TIME while the page stays on top. A non-empty reply copies every
 * entry into Items and sends SUBMIT_MOVIELIBRARYCAT_INFO.
 */
using System.Collections.Generic;
using System.Collections;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;

namespace WelriRex
{
    public class MovieLibraryCatProxy : Proxy, IProxy
    {
        public new const string NAME = "MovieLibraryCatProxy";
        /// <summary>
        /// Saved by each LoadCategoryData call, so the retry coroutine always uses the most recent
        /// library.
        /// </summary>
        private ContentItemVO ClickPassVO;
        /// <summary>
        /// Becomes true when a load or retry finds PageMovieLibrary not on top. Only a non-empty
        /// reply clears it.
        /// </summary>
        private bool _loadDataBreak = false;

		/// <summary>
		/// Items is separate from the ContentItemVO list given to the base constructor, and only
		/// UpdateCategoryData fills it.
		/// </summary>
		public List<ResultContentsMovieLibrary> Items = new List<ResultContentsMovieLibrary>();

        public MovieLibraryCatProxy()
            : base(NAME, new List<ContentItemVO>())
        {	
        }

        public bool LoadDataBreak
        {
            get
            {
                return _loadDataBreak;
            }
        }

        #region category

        public void LoadCategoryData(ContentItemVO vo)
        {
            // The entry is kept so the delayed retry requests the same library.
            ClickPassVO = vo;
            if (WelriRexPage.IsTopPage<PageMovieLibrary>() == true)
            {
                // The request is keyed by videoDepotId, and the trailing 1 and 5 are passed
                // through unchanged. Both callbacks hide the loading toast shown next.
                SingletonMono<CgiManager>.Instance.LoadMovieLibraryScreeningConditions(ClickPassVO.data.videoDepotId, UpdateCategoryData, LoadCategoryDataFail, 1, 5);
                GalnetixToast.ShowLoading();
            }
            else
            {
                // When another page is on top, no request or retry is started. The flag alone
                // records the skip.
                _loadDataBreak = true;
            }
        }

        void LoadCategoryDataFail(string error)
        {
            Debug.LogError("====LoadCategoryData error");

            Debug.Log("====LoadCategoryDataFail GalnetixToast.HideLoading");
            GalnetixToast.HideLoading();
            GalnetixToast.ShowDataFail();

            if (WelriRexPage.IsTopPage<PageMovieLibrary>() == true)
            {
                // Each failure while the page is on top queues one more attempt, with no cap on
                // the number of retries.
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
            LoadCategoryData(ClickPassVO);
        }

		/// <summary>
		/// An empty or null list takes the failure route: the toast and the 5-second delayed reload.
		/// </summary>
		void UpdateCategoryData(List<ResultContentsMovieLibrary> list)
        {
            GalnetixToast.HideLoading();

            // Items is emptied before the reply is checked, so a failed or empty reply leaves it
            // empty.
            Items.Clear();
            
            if (list != null && list.Count > 0)
            {
                GalnetixToast.HideDataFail();

				// Every entry is copied with no filtering, unlike the category proxies, which skip
				// id 76.
				foreach (ResultContentsMovieLibrary info in list)
                {
                    Items.Add(info);
                }

                _loadDataBreak = false;
                SendNotification("SUBMIT_MOVIELIBRARYCAT_INFO");
            }
            else
            {
                // A null error string sends an empty reply down the same toast and retry path as a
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
        /// Stores a category id, a page number and an optional lock id. The two-argument
        /// constructor leaves lockId at 0.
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
