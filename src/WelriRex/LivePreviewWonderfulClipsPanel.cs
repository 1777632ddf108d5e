using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;

namespace WelriRex
{
    /// <summary>
    /// The strip of highlight clips under a live show's preview, a page of LivePreviewWonderfulClipsItem
    /// cards with a scrollbar and two arrows, as the recommend panel shows its cards. Paging wraps
    /// around (the mediator goes from the last page to the first), so with more than one page both
    /// arrows stay enabled, on the first and the last page as well.
    /// </summary>
    public class LivePreviewWonderfulClipsPanel : MonoBehaviour
    {
        public Transform ClipsGrid;
        public LivePreviewWonderfulClipsItem itemPrefab;

        public VRInteractiveItem panelButton;
        public VRInteractiveItem previousButton;
        public VRInteractiveItem nextButton;

        public VRInteractiveItem scrollBarButton;
        public Scrollbar scrollBar;
        public int TotalPage;
        public int CurrentPage;

        private List<LivePreviewWonderfulClipsItem> itemList = new List<LivePreviewWonderfulClipsItem>();

        public Action<ContentItemVO, int> OnItemClick;
        public Action OnPreviousPage;
        public Action OnNextPage;
        public Action<int> OnScrollClick;
        /// <summary>
        /// The gaze has left the panel.
        /// </summary>
        public Action OnRayLeavePanelBtn;

        private float hoverScrollPercent;
        private bool preventDoubleClick;

        void Awake()
        {
            itemPrefab.gameObject.SetActive(false);
            TotalPage = 0;
            scrollBarButton.OnClick += ScrollClick;
            previousButton.OnClick += PreviousClick;
            nextButton.OnClick += NextClick;
            panelButton.OnOut += () =>
            {
                if (OnRayLeavePanelBtn != null)
                {
                    OnRayLeavePanelBtn();
                }
            };
        }

        protected void OnEnable()
        {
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

        private void PreviousClick()
        {
            if (TotalPage > 1 && OnPreviousPage != null)
            {
                OnPreviousPage();
            }
        }

        private void NextClick()
        {
            if (TotalPage > 1 && OnNextPage != null)
            {
                OnNextPage();
            }
        }

        /// <summary>
        /// Maps the gazed point of the scrollbar onto pages 1..TotalPage, as the recommend panel
        /// does; the page already shown is not asked for again.
        /// </summary>
        public void ScrollClick()
        {
            if (TotalPage > 1)
            {
                int getPage = Mathf.RoundToInt(hoverScrollPercent * (TotalPage - 1) + 1);
                if (getPage != CurrentPage && OnScrollClick != null)
                {
                    OnScrollClick(getPage);
                }
            }
        }

        /// <summary>
        /// One page hides the scrollbar and the arrows; more show them.
        /// </summary>
        public void UpdateScrollbarByPageNum(int pageNum, int TotalPage)
        {
            CurrentPage = pageNum;
            this.TotalPage = TotalPage;
            if (TotalPage <= 0)
            {
                Debug.LogError("LivePreviewWonderfulClipsPanel UpdateScrollbarByPageNum TotalPage = 0");
                return;
            }

            bool paging = TotalPage > 1;
            scrollBar.gameObject.SetActive(paging);
            previousButton.gameObject.SetActive(paging);
            nextButton.gameObject.SetActive(paging);
            if (paging)
            {
                scrollBar.numberOfSteps = 0;
                scrollBar.size = 1.0f / TotalPage;
                if (scrollBar.size < 0.03f)
                {
                    scrollBar.size = 0.03f;
                }
                scrollBar.value = (pageNum - 1) / (float)(TotalPage - 1);
            }
        }

        /// <summary>
        /// The panel shows once it has cards; nothing else shows it.
        /// </summary>
        public void LoadCardList(IList<ContentItemVO> list)
        {
            ClearUIItems();
            for (int i = 0; i < list.Count; i++)
            {
                LivePreviewWonderfulClipsItem item = CreateItem();
                itemList.Add(item);
                item.UpdateData(list[i], i);
            }
            ShowView();
        }

        public void ShowView()
        {
            gameObject.SetActive(true);
        }

        public void HideView()
        {
            gameObject.SetActive(false);
        }

        private void ClearUIItems()
        {
            foreach (LivePreviewWonderfulClipsItem item in itemList)
            {
                Destroy(item.gameObject);
            }
            itemList.Clear();
        }

        void CancelPreventDoubleClick()
        {
            preventDoubleClick = false;
        }

        private LivePreviewWonderfulClipsItem CreateItem()
        {
            LivePreviewWonderfulClipsItem item = Instantiate<LivePreviewWonderfulClipsItem>(itemPrefab);
            item.transform.SetParent(ClipsGrid);
            item.gameObject.SetActive(true);
            item.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            // A second click within one second of an accepted one is dropped.
            item.OnClick += (int index) =>
            {
                if (OnItemClick != null && preventDoubleClick == false)
                {
                    OnItemClick(item.cardData, index);
                    preventDoubleClick = true;
                    Invoke("CancelPreventDoubleClick", 1);
                }
            };
            return item;
        }
    }
}
