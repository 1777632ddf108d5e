/*
 * Shows the episodes of one album in a VR panel, either as a grid of up to 30 entries or as a list
 * of 5, with a paged scrollbar, a title and a subtitle. UpdateAlbumData should run first: it sets
 * CurrentAlbum, derives TotalPage and places the scrollbar. RefreshUI and CreateItem then read
 * CurrentAlbum.needVideoSelection to pick the layout and template. LoadCardList builds one item
 * per entry and marks the one whose videoID matches the video now playing. Clicks leave through
 * OnItemClick and OnScrollClick, and FreshForPrevious and FreshForNext raise page events when the
 * selection sits at a page edge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using LorsaNex;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using System;

/**
 * Implementation for specified video detail
 * displayed by video selection ui
 */
namespace WelriRex
{
    public class VideoSelectionPanel : MonoBehaviour
    {
        /// <summary>
        /// Exposes the shared hover flag, which is set by the panel, the scrollbar and every item
        /// button.
        /// </summary>
        public bool activeForReticle { get { return IsHover; } }

        public Text txtTitle;
        public Text txtSubtitle;

        public Transform SelectionGrid;
        /// <summary>
        /// This is the grid-layout template and itemPrefabList is the list-layout one; Awake hides
        /// both, and they are only ever cloned.
        /// </summary>
        public VideoSelectionItem itemPrefab;

        public Transform ListGrid;
        public VideoSelectionItem itemPrefabList;

        public VRInteractiveItem panelButton;

        public VRInteractiveItem scrollBarButton;
        public Scrollbar scrollBar;
        /// <summary>
        /// Pages are 1-based; TotalPage is 0 when the album reports no videos.
        /// </summary>
        public int TotalPage;
        public int CurrentPage;

        public int CountOfCurrentPage;

        /// <summary>
        /// Holds the position within the current page of the entry matching the playing video. It
        /// keeps its old value when no entry matches.
        /// </summary>
        public int CurrentSelectNum;

        public ContentItemVO CurrentAlbum;

        public CanvasGroup panelCanvasGroup;

        private IList<ContentItemVO> cardList;

        private List<VideoSelectionItem> itemList = new List<VideoSelectionItem>();

        /// <summary>
        /// Any hooked OnOver sets this true and any OnOut sets it false, so the last event received
        /// wins.
        /// </summary>
        private bool IsHover;

        private bool CurrentPanelIsAlpha;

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
        /// Hides both templates and wires the scrollbar and panel handlers once for the component's
        /// lifetime.
        /// </summary>
        void Awake()
        {
            itemPrefab.gameObject.SetActive(false);
            itemPrefabList.gameObject.SetActive(false);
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

        float hoverScrollPercent;
        protected void OnEnable()
        {
            // Hover percents arrive only while the panel is enabled; removal happens in OnDisable
            // under the same scrollbar object.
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
        /// Maps the hovered position to a page. With TotalPage 3 and hoverScrollPercent 0.8,
        /// 0.8*2+1 = 2.6, which rounds to page 3. Clicking the current page raises nothing.
        /// </summary>
        public void ScrollClick()
        {
            if (TotalPage > 1)
            {
                int getPage = Mathf.RoundToInt(hoverScrollPercent * (TotalPage - 1) + 1);

                Debug.Log("selectionpanel(),ScrollClick(),page " + getPage);

                if (getPage == CurrentPage)
                {
                    Debug.Log("selectionpanel(),ScrollClick(),page == CurrentPage " + getPage);
                    return;
                }
                else if (OnScrollClick != null)
                {
                    OnScrollClick(getPage);
                }

            }
            else
            {
                Debug.Log("selectionpanel(),ScrollClick(),TotalPage < 1");
            }
        }

        /// <summary>
        /// For page 2 of 3 the thumb size is about 0.333 and its value is (2-1)/(3-1) = 0.5. A
        /// TotalPage of 1 hides the bar, and a TotalPage of 0 or less returns before the bar is
        /// touched.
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
        /// A null album blanks both texts and leaves the page state and CurrentAlbum unchanged.
        /// </summary>
        public void UpdateAlbumData(ContentItemVO album, int pageNum)
        {
            if (album == null)
            {
                Debug.LogError("album null");
                txtTitle.text = string.Empty;
                txtSubtitle.text = string.Empty;
                return;
            }

            CurrentPage = pageNum;

            if (album.data.videoTotal > 0)
            {
                // Ceiling division by the page size, 30 for the grid and 5 for the list. With 61
                // videos in the grid, (61-1)/30+1 = 3 pages; with 5 videos in the list, 4/5+1 = 1
                // page.
                TotalPage = (album.data.videoTotal - 1) /(album.needVideoSelection ? 30 :5 ) + 1;
            }
            else
            {
                TotalPage = 0;
                Debug.LogError("UpdateAlbumData album.data.videoTotal = 0");
            }

            // When TotalPage is 0 this call logs an error and leaves the scrollbar as it was.
            UpdateScrollbarByPageNum(pageNum, TotalPage);

            // Assigned after the paging maths; RefreshUI and CreateItem read it to choose the
            // layout.
            CurrentAlbum = album;

            // update subtitle
            if (string.IsNullOrEmpty(album.data.episodeUpdated))
            {
                Debug.LogError("album.data.episode_updated null");
                txtSubtitle.text = string.Empty;
            }
            else
            {
                // Shows episodeUpdated after a fixed prefix label.
                txtSubtitle.text = string.IsNullOrEmpty(album.data.episodeUpdated) ? string.Empty : "更新至" + album.data.episodeUpdated;
            }

            // update title
            if (string.IsNullOrEmpty(album.data.name))
            {
                Debug.LogError("album.data.name null");
                txtTitle.text = string.Empty;
            }
            else
            {
                string title = album.data.name;
                // Passes the title, the Text component and the width 350 to
                // TextWidth.StripLengthWithSuffix, and shows its result.
                txtTitle.text = TextWidth.StripLengthWithSuffix(title, txtTitle, 350);
            }
        }

        /// <summary>
        /// Stores the page's entries and rebuilds the items, using the layout of the album last
        /// passed to UpdateAlbumData.
        /// </summary>
        public void LoadCardList(IList<ContentItemVO> list)
        {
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
        /// <summary>
        /// Destroy takes effect at the end of the frame, but the list is cleared at once, so stale
        /// items are never reused.
        /// </summary>
        public void ClearUIItems()
        {
            foreach (VideoSelectionItem item in itemList)
            {
                GameObject.Destroy(item.gameObject);
            }
            itemList.Clear();
        }

        private void RefreshUI(IList<ContentItemVO> datas)
        {
            ClearUIItems();

            // Only one container is visible at a time, and it matches the template CreateItem
            // picks.
            if (CurrentAlbum.needVideoSelection)
            {
                SelectionGrid.gameObject.SetActive(true);
                ListGrid.gameObject.SetActive(false);
            }
            else
            {
                SelectionGrid.gameObject.SetActive(false);
                ListGrid.gameObject.SetActive(true);
            }

            int count = datas.Count;
            for (int i = 0; i < count; i++)
            {
                // Shifts the client-side index to be 1-based, so an indexInVideoListOfClient of 4
                // is shown as 5. Results below 0 are clamped to 0.
                int indexInVideoList = datas[i].data.indexInVideoListOfClient + 1;
                if (indexInVideoList < 0)
                {
                    indexInVideoList = 0;
                    Debug.LogError("VideoSelectionProxy RefreshUI invalid index " + indexInVideoList);
                }
                VideoSelectionItem itemSelection = CreateItem(i);
                itemList.Add(itemSelection);

                // Grid entries are labelled with their stage value, and list entries with the
                // video title.
                if(CurrentAlbum.needVideoSelection)
                {
                    itemSelection.UpdateData(datas[i], indexInVideoList, datas[i].data.stage);
                }
                else
                {
                    itemSelection.UpdateData(datas[i], indexInVideoList, datas[i].videoTitle);
                }

                // Marks the entry matching the playing video. If several entries share that
                // videoID, the last one sets CurrentSelectNum.
                if (LorsaNexManager.CurrentPlayVideo.videoID == datas[i].videoID)
                {
                    itemSelection.SetCurrentSelect();
                    CurrentSelectNum = i;
                }
            }
            CountOfCurrentPage = count;
        }

        private bool preventDoubleClick;

        void CancelPreventDoubleClick()
        {
            preventDoubleClick = false;
        }

        /// <summary>
        /// Picks the template and container by the album's layout, then resets the local transform
        /// because SetParent keeps the world placement.
        /// </summary>
        private VideoSelectionItem CreateItem(int i)
        {
            VideoSelectionItem item;

            if(CurrentAlbum.needVideoSelection)
            {
                item = Instantiate<VideoSelectionItem>(itemPrefab);
                item.transform.SetParent(this.SelectionGrid);
            }
            else
            {
                item = Instantiate<VideoSelectionItem>(itemPrefabList);
                item.transform.SetParent(this.ListGrid);
            }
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
                    // would stop the one-second guard from clearing.
                    Invoke("CancelPreventDoubleClick", 1);
                }
            };

            item.button.OnOver += () => { IsHover = true; };
            item.button.OnOut += () => { IsHover = false; };

            return item;
        }


        /// <summary>
        /// Raises OnPreviousPage only when the selection is the first entry on the page.
        /// </summary>
        public void FreshForPrevious()
        {
            if (CurrentSelectNum == 0)
            {
                if (OnPreviousPage != null)
                    OnPreviousPage();
            }
        }

        public void FreshForNext()
        {
            // 29 is the last slot of a full 30-entry grid page, and the second test covers shorter
            // pages. For example, with 12 entries, a CurrentSelectNum of 11 raises OnNextPage.
            if (CurrentSelectNum == 29 || CurrentSelectNum == CountOfCurrentPage - 1)
            {
                if (OnNextPage != null)
                    OnNextPage();
            }
        }
        #endregion

        #region Lighting
        private void FadeOutToAlpha()
        {
            CurrentPanelIsAlpha = true;
            // Only the panel's canvas group fades here, not the items. Completing the running
            // tween first keeps fades from overlapping.
            panelCanvasGroup.DOComplete();
            panelCanvasGroup.DOFade(0.5f, 0.3f);
        }

        private void FadeInFromAlpha()
        {
            CurrentPanelIsAlpha = false;
            panelCanvasGroup.DOComplete();
            panelCanvasGroup.DOFade(1f, 0.3f);
        }
        #endregion

        #region Check
        private int currentCount = 0;
        /// <summary>
        /// Uses the same throttled check: with maxCount 10, hover is read every 12th frame, and a
        /// fade starts only when the state has changed.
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
