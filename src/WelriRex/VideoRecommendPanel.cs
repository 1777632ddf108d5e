/*
 * Shows a page of recommended content items in a VR panel, pages through them with a scrollbar,
 * and fades the panel to half opacity while the reticle is off it. A caller passes the page's
 * entries to LoadCardList, which rebuilds one item per entry, and calls UpdateScrollbarByPageNum
 * to place the scrollbar. Item clicks come back through OnItemClick, and scrollbar clicks come
 * back through OnScrollClick as a page number. The panel, scrollbar and item buttons all write the
 * shared IsHover flag, which Update polls to pick the fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using LorsaNex;
using VRStandardAssets.Utils;
using System;
using UnityEngine.UI;

namespace WelriRex
{
    public class VideoRecommendPanel : MonoBehaviour
    {
        /// <summary>
        /// Exposes the shared hover flag, so other code can tell whether the reticle is over the
        /// panel, its scrollbar or any of its items.
        /// </summary>
        public bool activeForReticle { get { return IsHover; } }

        public Transform RecommendGrid;
        /// <summary>
        /// This template stays inactive; CreateItem clones it once for each entry.
        /// </summary>
        public VideoRecommendItem itemPrefab;

        public VRInteractiveItem panelButton;

        public VRInteractiveItem scrollBarButton;
        public Scrollbar scrollBar;
        /// <summary>
        /// Pages are 1-based: CurrentPage runs from 1 to TotalPage, as ScrollClick and
        /// UpdateScrollbarByPageNum both assume.
        /// </summary>
        public int TotalPage;
        
        public int CurrentPage;

        public int CountOfCurrentPage;

        public int CurrentSelectNum;

        public ContentItemVO CurrentAlbum;

        public CanvasGroup panelCanvasGroup;

        private IList<ContentItemVO> cardList;

        private List<VideoRecommendItem> itemList = new List<VideoRecommendItem>();

        /// <summary>
        /// Any hooked OnOver sets this true and any OnOut sets it false, so the last event received
        /// wins.
        /// </summary>
        private bool IsHover;

        private bool CurrentPanelIsAlpha;

        /// <summary>
        /// Update counts this many frames before it re-checks hover; see Update for the resulting
        /// interval.
        /// </summary>
        private int maxCount = 10;

        /**
         * Trigger when an item is clicked
         * int is item index
         */
        public Action<ContentItemVO, int> OnItemClick;
        public Action OnPreviousPage;
        public Action OnNextPage;

        public Action<int> OnScrollClick;
        

        /// <summary>
        /// Hides the template so it never shows as a stray item, and wires the hover and click
        /// handlers once for the component's lifetime.
        /// </summary>
        void Awake()
        {
            itemPrefab.gameObject.SetActive(false);
            TotalPage = 0;
            scrollBarButton.OnClick += ScrollClick;
            scrollBarButton.OnOver += () => { IsHover = true; };
            scrollBarButton.OnOut += () => { IsHover = false; };

            panelButton.OnOver += () => { IsHover = true; };
            panelButton.OnOut += () => { IsHover = false; };
        }

        void Start()
        {

        }

        /// <summary>
        /// Holds the last position the slider hover manager reported; ScrollClick reads it when the
        /// scrollbar is clicked.
        /// </summary>
        float hoverScrollPercent;
        protected void OnEnable()
        {
            // Registration follows the enable state, so hover percents arrive only while the panel
            // is active; activating the object in ShowView triggers this.
            SingletonMono<SliderHoverManager>.Instance.RegisterSliderHoverEvent(scrollBar.gameObject, scrollHoverCallBack, scrollUnhoverCallBack);
        }
        protected void OnDisable()
        {
            SingletonMono<SliderHoverManager>.Instance.RemoveSliderHoverEvent(scrollBar.gameObject);
        }

        protected void scrollHoverCallBack(float percent)
        {
            hoverScrollPercent = percent;
        }

        protected void scrollUnhoverCallBack()
        {
        }
        /// <summary>
        /// Maps the hovered position to a page. With TotalPage 5 and hoverScrollPercent 0.5,
        /// 0.5*4+1 = 3, so page 3 is requested. Clicking the current page, or clicking while there
        /// is only one page, raises nothing.
        /// </summary>
        public void ScrollClick()
        {
            if (TotalPage > 1)
            {
                int getPage = Mathf.RoundToInt(hoverScrollPercent * (TotalPage - 1) + 1);

                Debug.Log("recommendpanel(),ScrollClick(),page " + getPage);

                if (getPage == CurrentPage)
                {
                    Debug.Log("recommendpanel(),ScrollClick(),page == CurrentPage " + getPage);
                    return;
                }
                else if (OnScrollClick != null)
                {
                    OnScrollClick(getPage);
                }

            }
            else
            {
                Debug.Log("recommendpanel(),ScrollClick(),TotalPage < 1");
            }
        }

        /// <summary>
        /// Stores the page state and places the thumb. For page 3 of 5 the thumb size is 0.2 and
        /// its value is (3-1)/(5-1) = 0.5. The 0.03 size floor applies once TotalPage exceeds 33. A
        /// TotalPage of 0 or less is still stored, but the scrollbar is left untouched.
        /// </summary>
        public void UpdateScrollbarByPageNum(int pageNum, int TotalPage)//移动条函数
        {
            CurrentPage = pageNum;
            this.TotalPage = TotalPage;
            if (TotalPage <= 0)
            {
                Debug.LogError("UpdateAlbumData UpdateScrollbarByPageNum TotalPage = 0");
                return;
            }

            if (TotalPage == 1)
            {
                scrollBar.gameObject.SetActive(false);
            }
            else
            {
                scrollBar.gameObject.SetActive(true);
                scrollBar.numberOfSteps = 0;   // reset: 0 means infinite/smooth 
                scrollBar.size = 1.0f / TotalPage;
                if (scrollBar.size < 0.03f)
                {
                    scrollBar.size = 0.03f;
                }
                scrollBar.value = (pageNum - 1) / (float)(TotalPage - 1);
            }
        }

        /// <summary>
        /// A null list hides the panel instead of clearing it, so the previous items stay in place.
        /// </summary>
        public void LoadCardList(IList<ContentItemVO> list)
        {
            if (list == null)
            {
                HideView();
                return;
            }
            cardList = list;
            RefreshUI(cardList);
        }

        #region Panel Action;
        /// <summary>
        /// During video playback the panel turns to the camera's yaw only; otherwise it keeps
        /// world-aligned rotation. Activation comes last and fires OnEnable.
        /// </summary>
        public void ShowView()
        {
            if (LorsaNexManager.CurrentPlayVideo.isVideo)
            {
                ShowToCamera();
            }
            else
            {
                ResetToCamera();
            }

            this.gameObject.SetActive(true);
        }

        protected void ShowToCamera()
        {
            var cameraTrans = PlatformManager.instance.getTrackingCameraTransform();
            transform.rotation = Quaternion.identity;
            // The rotation is reset first so that the camera's yaw replaces any earlier turn
            // instead of adding to it.
            transform.Rotate(new Vector3(0, cameraTrans.eulerAngles.y, 0));
        }

        protected void ResetToCamera()
        {
            transform.rotation = Quaternion.identity;
        }

        public void HideView()
        {
            this.gameObject.SetActive(false);
        }
        #endregion

        #region Fill
        public void ClearUIItems()
        {
            foreach (VideoRecommendItem item in itemList)
            {
                // Destroy takes effect at the end of the frame, but the list is cleared at once,
                // so new items never mix with old ones.
                GameObject.Destroy(item.gameObject);
            }
            itemList.Clear();
        }

        /// <summary>
        /// Rebuilds every item from scratch on each call and records the new count in
        /// CountOfCurrentPage.
        /// </summary>
        private void RefreshUI(IList<ContentItemVO> datas)
        {
            ClearUIItems();

            int count = datas.Count;
            for (int i = 0; i < count; i++)
            {
                VideoRecommendItem itemRecommend = CreateItem(i);
                itemList.Add(itemRecommend);
                itemRecommend.UpdateData(datas[i], 0, false);
            }
            CountOfCurrentPage = count;
        }

        /// <summary>
        /// Blocks further item clicks for one second after a click is forwarded.
        /// </summary>
        private bool preventDoubleClick;

        void CancelPreventDoubleClick()
        {
            preventDoubleClick = false;
        }

        /// <summary>
        /// The index argument is not used. Each clone is wired to the panel's click guard and to
        /// the shared hover flag.
        /// </summary>
        private VideoRecommendItem CreateItem(int i)
        {
            VideoRecommendItem item = Instantiate<VideoRecommendItem>(itemPrefab);
            // SetParent keeps the world transform, so the local rotation, scale and position are
            // reset afterwards to place the item in the grid.
            item.transform.SetParent(this.RecommendGrid);
            item.gameObject.SetActive(true);
            item.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            item.OnClick += (int index) =>
            {
                if (OnItemClick != null && preventDoubleClick == false)
                {
                    GalnetixReportManager.ReportProPlayLog(null,null);
                    OnItemClick(item.cardData, index);
                    preventDoubleClick = true;
                    // Invoke finds the method by its name, so renaming CancelPreventDoubleClick
                    // would stop the guard from ever clearing.
                    Invoke("CancelPreventDoubleClick", 1);
                }
            };

            item.button.OnOver += () => { IsHover = true; };
            item.button.OnOut += () => { IsHover = false; };

            return item;
        }
        
        #endregion
        

        #region Lighting
        private void FadeOutToAlpha()
        {
            CurrentPanelIsAlpha = true;
            // Completing any running tween first stops a fade-in and a fade-out from overlapping;
            // each item fades along with the panel.
            panelCanvasGroup.DOComplete();
            panelCanvasGroup.DOFade(0.5f, 0.3f);
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].FadeOutToAlpha();
            }
        }

        private void FadeInFromAlpha()
        {
            CurrentPanelIsAlpha = false;
            panelCanvasGroup.DOComplete();
            panelCanvasGroup.DOFade(1f, 0.3f);
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].FadeInFromAlpha();
            }
        }
        #endregion

        #region Check
        private int currentCount = 0;
        /// <summary>
        /// Checks hover only once currentCount exceeds maxCount. Counting from 0 with maxCount 10,
        /// that is every 12th frame. A fade starts only when the state changes, so repeated checks
        /// don't restart tweens.
        /// </summary>
        void Update()
        {
            if (currentCount > maxCount)
            {
                currentCount = 0;
                if (IsHover)
                {
                    if (CurrentPanelIsAlpha)
                    {
                        FadeInFromAlpha();
                    }
                }
                else
                {
                    if (!CurrentPanelIsAlpha)
                    {
                        FadeOutToAlpha();
                    }
                }
            }
            else
            {
                currentCount++;
            }
        }
        #endregion
    }
}
