/*
 * Shows one page of tidbit items for a content entry, with a scrollbar that both shows the page
 * position and jumps to a page. Callers pass the entry and page number to UpdateTidbitsData, which
 * sets the title and page count and moves the scrollbar, then pass the page's items to
 * LoadCardList, which rebuilds the item objects from a prefab. Clicks and page requests go out
 * through the Action fields rather than being handled here. Panel, scrollbar and every item share
 * one hover flag, which Update checks every twelfth frame to fade the panel to half opacity when
 * unhovered and back to full when hovered.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using UnityEngine.SceneManagement;
using LorsaNex;

namespace WelriRex
{
    /// <summary>
    /// 上下面板的TIDBIT 表
    /// </summary>
    public class LiveTidbitsPanel : MonoBehaviour
    {
        public Text txtTitle;
        public Transform ListGrid;
        public LiveTidbitsItem itemPrefabList;
        public VRInteractiveItem panelButton;
        public VRInteractiveItem scrollBarButton;
        public Scrollbar scrollBar;
        public int TotalPage;
        /// <summary>
        /// Page numbers are 1-based; the scrollbar maths maps page 1 to 0 and the last page to 1.
        /// </summary>
        public int CurrentPage;
        public int CountOfCurrentPage;
        public int CurrentSelectNum = 0; //一页中选中的项目 0-N 基于本页
        public ContentItemVO CurrentTidbits; //当前播放的tidbits 电影内容
        public CanvasGroup panelCanvasGroup;
        public bool activeForReticle
        {
            get
            {
                return this.IsHover;
            }

        }

        private List<LiveTidbitsItem> itemList = new List<LiveTidbitsItem>();
        private IList<ContentItemVO> cardList;

        /// <summary>
        /// Set by over and out events from the panel, the scrollbar and all item buttons, so the
        /// most recent event wins.
        /// </summary>
        private bool IsHover = false;

        private bool CurrentPanelIsAlpha = false;

        public Action<ContentItemVO> OnItemClick;
        public Action OnPreviousPage;
        public Action OnNextPage;
        public Action<int> OnScrollClick;

        // Use this for initialization
        private void Awake()
        {
            // The prefab stays inactive in the hierarchy; CreateItem activates each clone.
            itemPrefabList.gameObject.SetActive(false);
            TotalPage = 0;
            scrollBarButton.OnClick += ScrollClick;
            scrollBarButton.OnOver += () => IsHover = true;
            scrollBarButton.OnOut += () => IsHover = false;
            panelButton.OnOver += () => IsHover = true;
            panelButton.OnOut += () => IsHover = false;
            // The panel starts hidden until ShowView is called.
            HideView();
        }

        private void Start()
        {
        }

        protected void OnEnable()
        {
            // Paired with the removal in OnDisable, so the hover manager holds these callbacks
            // only while the panel is enabled.
            SingletonMono<SliderHoverManager>.Instance.RegisterSliderHoverEvent(scrollBar.gameObject, scrollHoverCallBack, scrollUnhoverCallBack);
        }

        protected void OnDisable()
        {
            SingletonMono<SliderHoverManager>.Instance.RemoveSliderHoverEvent(scrollBar.gameObject);
        }

        private float hoverScrollPercent = 0f;
        /// <summary>
        /// 游标hover的时候回发送更新百分比
        /// </summary>
        /// <param name="percent"></param>
        protected void scrollHoverCallBack(float percent)
        {
            hoverScrollPercent = percent;
        }
        protected void scrollUnhoverCallBack()
        {

        }
        /// <summary>
        /// 当点击游标推均匀使用所hover 的最后一次进度条位置推算处要搜索的响应的页面
        /// </summary>
        public void ScrollClick()
        {
            // With zero or one page a click does nothing except log.
            if (TotalPage > 1)
            {
                // Maps the last hovered percent to a page: 0.5 with 5 pages gives round(0.5 * 4 +
                // 1) = 3, 0 gives page 1 and 1 gives page 5. Clicking on the current page sends no
                // event.
                int page = Mathf.RoundToInt(hoverScrollPercent * (TotalPage - 1) + 1);
                Debug.Log("selectionpanel(),ScrollClick(),page " + page);
                if (page == CurrentPage)
                {
                    return;
                }
                if (OnScrollClick != null)
                {
                    OnScrollClick(page);
                }
            }
            else
            {
                Debug.Log("selectionpanel(),ScrollClick(),TotalPage < 1");
            }
        }

        public void UpdateScrollbarByPageNum(int pageNum, int TotalPage)
        {
            CurrentPage = pageNum;
            this.TotalPage = TotalPage;
            // CurrentPage and TotalPage are already stored before this early return, but the
            // scrollbar's visibility is left as it was.
            if (TotalPage <= 0)
            {
                Debug.LogError("UpdateTidbitsData UpdateScrollbarByPageNum TotalPage = 0");
                return;
            }
            if (TotalPage == 1)
            {
                scrollBar.gameObject.SetActive(false);
            }
            else
            {
                scrollBar.gameObject.SetActive(true);
                // Zero steps makes the handle move continuously instead of snapping.
                scrollBar.numberOfSteps = 0;
                // The handle shrinks with page count but never below 0.03: 50 pages give 0.02,
                // which is raised to 0.03.
                scrollBar.size = 1.0f / (float)TotalPage;
                if (scrollBar.size < 0.03f)
                {
                    scrollBar.size = 0.03f;
                }
                // Reverse of the ScrollClick mapping: page 3 of 5 gives (3 - 1) / (5 - 1) = 0.5.
                scrollBar.value = (float)(pageNum - 1) / (float)(TotalPage - 1);
            }
        }

        public void UpdateTidbitsData(ContentItemVO tidbits, int pageNum)
        {
            // A null entry clears only the title; page fields, the scrollbar and CurrentTidbits
            // keep their previous values.
            if (tidbits == null)
            {
                txtTitle.text = string.Empty;
                return;
            }
            CurrentPage = pageNum;
            if (tidbits.data.videoTotal > 0)
            {
                // This uses integer division, so 12 videos give (12 - 1) / 5 + 1 = 3. Totals from 1 to
                // 5 give 1.
                TotalPage = (tidbits.data.videoTotal - 1) / TidbitsSelectionProxy.LIST_TIDBITS_PER_PAGE + 1;
            }
            else
            {
                // A total of zero leads UpdateScrollbarByPageNum to log an error and leave the
                // scrollbar unchanged.
                TotalPage = 0;
                Debug.Log("tidbits.data.videoTotal is " + tidbits.data.videoTotal + "  UpdateTIDBITSData tidbits.data.videoTotal = 0");
            }
            UpdateScrollbarByPageNum(pageNum, TotalPage);

            CurrentTidbits = tidbits;
            if (string.IsNullOrEmpty(tidbits.data.name))
            {
                txtTitle.text = string.Empty;
            }
            else
            {
                var name = tidbits.data.name;
                // Long titles are cut to fit a 350-unit width, with a suffix added.
                txtTitle.text = TextWidth.StripLengthWithSuffix(name, txtTitle, 350);
            }
        }

        /******************************************************/

        public void LoadCardList(IList<ContentItemVO> list)
        {
            cardList = list;
            RefreshUI(cardList);
        }


        public void ShowView()
        {
            ShowToCamera();
            gameObject.SetActive(true);
        }

        protected void ShowToCamera()
        {

            Transform cameraTransform = PlatformManager.instance.getTrackingCameraTransform();

            transform.rotation = Quaternion.identity;
            transform.Rotate(new Vector3(0f, cameraTransform.eulerAngles.y, 0f));
        }

        protected void ResetToCamera()
        {
            transform.rotation = Quaternion.identity;
        }

        public void HideView()
        {
            gameObject.SetActive(false);
        }

        public void ClearUIItems()
        {
            foreach (var buttonVR in itemList)
            {
                // Destroy takes effect at the end of the frame, but the list is emptied at once,
                // so old items are no longer tracked.
                Destroy(buttonVR.gameObject);
            }
            itemList.Clear();
        }


        private void RefreshUI(IList<ContentItemVO> datas)
        {
            ClearUIItems();
            int count = datas.Count;
            for (int i = 0; i < count; i++)
            {
                // The shown number is the item's position in the client's video list plus one; a
                // negative result is clamped to 0.
                int index = datas[i].data.indexInVideoListOfClient + 1;
                if (index < 0)
                {
                    index = 0;
                    Debug.LogError("RefreshUI invalid index " + index);
                }
                var item = CreateItem(i);
                itemList.Add(item);
                item.UpdateData(datas[i], index);
                //标记播放状态
                if (LorsaNexManager.CurrentPlayVideo.videoID == datas[i].videoID)
                {
                    item.SetCurrentSelect();
                    CurrentSelectNum = i;
                }
            }
            CountOfCurrentPage = count;

        }
        /// <summary>
        /// 当重复点击Item 的时候阻止Item 被点击事件1s
        /// </summary>
        private void CancelPreventDoubleClick()
        {
            preventDoubleClick = false;
        }

        private LiveTidbitsItem CreateItem(int i)
        {
            LiveTidbitsItem item = Instantiate(itemPrefabList);
            item.transform.SetParent(ListGrid);
            item.gameObject.SetActive(true);
            // SetParent keeps the world transform by default, so the local rotation, scale and
            // position are reset to sit the item in the grid.
            item.transform.localRotation = Quaternion.Euler(0, 0, 0);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;

            item.OnClick += () =>
            {
                // After a handled click, item clicks are ignored for one second. The flag is
                // cleared by Invoke using the method name as a string, so renaming
                // CancelPreventDoubleClick breaks the reset silently.
                if (OnItemClick != null && !preventDoubleClick)
                {
                    GalnetixReportManager.ReportProPlayLog(null, null);
                    OnItemClick(item.cardData);
                    preventDoubleClick = true;
                    Invoke("CancelPreventDoubleClick", 1.0f);
                }
            };
            item.button.OnOver += () => IsHover = true;
            item.button.OnOut += () => IsHover = false;
            return item;
        }

        #region

        public void FreshForPreviousPage()
        {
            // A previous page is requested only when the first item on this page is selected.
            if (CurrentSelectNum == 0 && OnPreviousPage != null)
            {
                OnPreviousPage();
            }
        }

        public void FreshForNextPage()
        {
            // A next page is requested only when the last item is selected. An empty page would
            // need CurrentSelectNum of -1, which RefreshUI never sets.
            if (CurrentSelectNum == CountOfCurrentPage - 1 && OnNextPage != null)
            {
                OnNextPage();
            }
        }

        #endregion

        /// <summary>
        /// //透明化当前面板
        /// </summary>
        void FadeOutToAlpha()
        {
            CurrentPanelIsAlpha = true;
            // Completing any running tween first stops two fades from fighting over the alpha.
            panelCanvasGroup.DOComplete();
            panelCanvasGroup.DOFade(0.5f, 0.3f);
        }

        //透明面板重新显示
        void FadeInFromAlpha()
        {
            CurrentPanelIsAlpha = false;
            panelCanvasGroup.DOComplete();
            panelCanvasGroup.DOFade(1.0f, 0.3f);

        }

        private int maxCount = 10;
        private int currentCount = 0;
        private bool preventDoubleClick = false;
        private void Update()
        {
            // The counter climbs from 0 to 11 before this check runs and then resets, so hover is
            // checked once every twelve frames. A fade starts only when the hover state and the
            // current alpha disagree.
            if (currentCount > maxCount)
            {
                currentCount = 0;
                if (IsHover)
                {
                    //现实
                    if (CurrentPanelIsAlpha)
                    {
                        FadeInFromAlpha();
                    }
                }
                else
                {
                    //透明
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
    }
}
