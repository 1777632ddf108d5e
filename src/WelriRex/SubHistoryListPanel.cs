/*
 * Controls the watch-history card page: it shows a list of ContentItemVO as cards in fixed slot
 * objects and tracks the page number for reports. LoadCardList starts a swap in which the old
 * cards fade out, and 0.2 s later ResetItems matches the card count to the new list while
 * FadeInItems pushes each entry into its card; after that, both arrows are disabled until
 * ShowPageCount sets them from the current and total page. Arrow clicks raise OnPrevious or OnNext
 * and then step currentPageNumber. Long-press methods move LongPressSelectPage within 1..TotalPage
 * and hide the operation panel on the first step. Card clicks report a position and call
 * OnCardClick under a one-second shared lock.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using DG.Tweening;

namespace WelriRex
{
    // 子历史观看页面控制器

    public class SubHistoryListPanel : MonoBehaviour
    {

        /// <summary>
        /// Set in Awake to the instance that woke up last; nothing here clears it when the panel is
        /// destroyed.
        /// </summary>
        public static SubHistoryListPanel instance; // 单例引用

        public List<GameObject> YKCardItemParent = new List<GameObject>(); // 用于显示的父节点
        /// <summary>
        /// Used only as the page size in the card_position formula sent on a click, not to size the
        /// list.
        /// </summary>
        public const int MAX_DISPALY_DOTS = 12;
        /// <summary>
        /// Changed only by the arrow handlers, by one step after the page callback runs, and never
        /// clamped or reset here.
        /// </summary>
        public int currentPageNumber; // 当前页

        public SubHistoryItem CurrentHoverItem; // 用于记录当前的滑动卡片
        public SubHistoryItem itemPrefab; // item预制

        public GameObject OperationPanel; // 底部操作面板

        public Image LeftImg_CardBoard; // 卡片左箭头
        public Image RightImg_CardBoard; // 卡片右箭头

        /// <summary>
        /// Written by ChangeArrow and read by ShineImage when a flash ends, so a flash finishes in
        /// the color that matches the page edge.
        /// </summary>
        private bool isFirstOrLastPage; // 判断是否是第一页或最后一页，以取消颜色闪动

        //绑定的页码index
        public int LongPressSelectPage;

        // 总页数
        public int TotalPage;

        // 记录开启长按功能之前的page
        public int currentFloatingPos;

        // 判断是否管理长按滑动事件
        private bool IsLongSliding = false;

        private IList<ContentItemVO> cardList;

        private IList<ContentItemVO> cardList_next;

        public Action<ContentItemVO> OnCardClick; // 跳转回调函数

        public Action OnPrevious;
        public Action OnNext;

        /// <summary>
        /// Shared by all cards: a click on any card blocks every card until
        /// CancelPreventDoubleClick runs one second later.
        /// </summary>
        private bool preventDoubleClick = false; // 不允许1秒内连续链接两次


        private List<SubHistoryItem> itemList = new List<SubHistoryItem>(); // 用于显示的item列表

        private void Awake()
        {
            instance = this;

            itemPrefab = transform.Find("YKCardItem").GetComponent<SubHistoryItem>();
            itemPrefab.gameObject.SetActive(false);

            LeftImg_CardBoard.GetComponent<VRInteractiveItem>().OnClick += CardPanel_OnPrevious;
            RightImg_CardBoard.GetComponent<VRInteractiveItem>().OnClick += CardPanel_OnNext;
        }


        private void ShowGearArrowType(bool isShow)
        {
            // Disables both arrows; ShowPageCount later enables them again as far as the page
            // allows.
            LeftImg_CardBoard.transform.GetComponent<YKVRButton>().SetDisable();
            RightImg_CardBoard.transform.GetComponent<YKVRButton>().SetDisable();
        }

        private void ShowCardArrow(int current, int total)
        {
            LeftImg_CardBoard.transform.GetComponent<YKVRButton>().SetEnable();
            RightImg_CardBoard.transform.GetComponent<YKVRButton>().SetEnable();

            // Here total is a page count, not an item count. With 3 pages, current 1 leaves only
            // the right arrow on and current 3 leaves only the left arrow on.
            if (total == 1)//只有一页的时候，左右箭头都不能点击
            {
                LeftImg_CardBoard.transform.GetComponent<YKVRButton>().SetDisable();
                RightImg_CardBoard.transform.GetComponent<YKVRButton>().SetDisable();
                return;
            }

            if (current == 1) //page一的时候，left箭头不能点击
            {
                LeftImg_CardBoard.transform.GetComponent<YKVRButton>().SetDisable();
            }
            if (current == total) //pageTotal 最后一页,right箭头不能点击
            {
                RightImg_CardBoard.transform.GetComponent<YKVRButton>().SetDisable();
            }
        }

        // 卡片左箭头点击事件
        private void CardPanel_OnPrevious()
        {
            Debug.Log("CardPanel_OnPrevious");
            if (OnPrevious != null)
            {
                OnPrevious(); // 回调执行页码相减操作
                // The local counter moves only after OnPrevious returns, and only when a listener
                // exists, so page reports stay in step with the callback.
                currentPageNumber--;

                GalnetixReportManager.ReportBeltetecGazeHome ("left");
            }
        }

        // 卡片右箭头点击事件
        private void CardPanel_OnNext()
        {
            Debug.Log("CardPanel_OnNext");
            if (OnNext != null)
            {
                OnNext(); // 回调执行页码相加操作               
                currentPageNumber++;

                GalnetixReportManager.ReportBeltetecGazeHome ("right");	
            }
        }



        #region 长按快进

       
        public void LongPress_SlideRight()
        {
            // Moves the selected page one step toward 1 and stops there. Example: from page 3,
            // calls give 2, then 1, then stay at 1.
            if (LongPressSelectPage > 1)
            {
                LongPressSelectPage--;
            }
            //第一次进入长按时作一个操作面板的隐藏
            if (!IsLongSliding)
            {
                IsLongSliding = true;
                OperationPanel.SetActive(false);
            }
            else
            {
                // Decreases only from the second step on and stops at 0; LongPress_SlideLeft never
                // changes this value.
                if (currentFloatingPos > 0)
                {
                    currentFloatingPos--;
                }

            }
        }

        public void LongPress_SlideLeft()
        {
            // Moves toward TotalPage and stops there, so SetTotalPage must run first. With
            // TotalPage 0, the page never rises.
            if (LongPressSelectPage < TotalPage)
            {
                LongPressSelectPage++;
            }

            if (!IsLongSliding)
            {
                IsLongSliding = true;
                OperationPanel.SetActive(false);
            }
            Debug.Log("LongPress_SlideRight " + LongPressSelectPage.ToString());
        }

        #endregion

        // 加载首页的卡片
        public void LoadCardList(IList<ContentItemVO> list)
        {
            cardList = list;
            RefreshUI(cardList);  //加载item

            // Runs right after the swap is scheduled, not after it finishes, so the arrows are
            // disabled before the new cards appear.
            SetOperationView();
        }

        private void SetOperationView()
        {
            if (cardList == null || cardList.Count < 0)
            {
                return;
            }
            ShowGearArrowType(false);

        }


        // TotalPage初始化  newTotalPage设置的新的总页数
        public void SetTotalPage(int newTotalPage)
        {
            // Sets the upper bound that LongPress_SlideLeft uses for LongPressSelectPage.
            if (TotalPage != newTotalPage)
            {
                TotalPage = newTotalPage;
            }
        }

        // 根据页数设置左右箭头是否可点击
        public void ShowPageCount(int current, int total)
        {
            ShowCardArrow(current, total);
        }

        public void UpdateFloatingPanelPageCount()
        {
        }

        public void ShowView()
        {
            gameObject.SetActive(true);
            // The operation panel is shown and hidden together with this view, which also undoes
            // the hiding done by a long press.
            OperationPanel.SetActive(true);
        }

        public void HideView()
        {
            gameObject.SetActive(false);
            OperationPanel.SetActive(false);
        }

        // 清除之前的缓存
        public void ClearItems()
        {
            // cardList is the same list object that was passed to LoadCardList, so clearing it
            // here also empties that list for its owner.
            foreach (SubHistoryItem item in itemList)
            {
                UnityEngine.Object.Destroy(item.gameObject);
            }
            if (itemList != null)
            {
                itemList.Clear();
            }

            if (cardList != null)
            {

                cardList.Clear();
            }
        }

        // 刷新视频列表
        private void RefreshUI(IList<ContentItemVO> datas)
        {
            cardList_next = datas;  // 下一批数据
            FadeOutItems();         // 渐隐
            Invoke("FadeInItems", 0.2f); // 渐显
        }

        private void CreateItems()
        {
            int i = 0;
            foreach (ContentItemVO data in cardList_next) //numberList
            {
                i++;
                SubHistoryItem item = CreateItem(i);
                item.UpdateData(data);
                itemList.Add(item);
            }
        }

        // 防止过快进入详情页
        private void CancelPreventDoubleClick()
        {
            preventDoubleClick = false;
        }

        // 创建一个卡片对象
        private SubHistoryItem CreateItem(int i)
        {
            SubHistoryItem item = UnityEngine.Object.Instantiate<SubHistoryItem>(itemPrefab); // 创建设备卡片
            // i is a 1-based slot number; a card for slot i is parented to YKCardItemParent[i -
            // 1].
            item.transform.SetParent(YKCardItemParent[i - 1].transform); // 设置父节点

            item.gameObject.SetActive(true);
            item.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            item.OnClick += () =>  // 页面跳转
            {
                if (OnCardClick != null)
                {
                    if (!preventDoubleClick)
                    {
                        // i is this card's 1-based slot, kept by the handler. Example:
                        // currentPageNumber 2 and slot 3 give 2 * 12 + 3 + 1 = 28; page 0, slot 1
                        // gives 2.
                        GalnetixUtReportManager.card_position = currentPageNumber * MAX_DISPALY_DOTS + i + 1;
                        GalnetixUtReportManager.OnLocalCardButtonClick("Page_Local", "Click_local_card", i);
                        OnCardClick(item.cardData); // 调用页面跳转回调接口
                        preventDoubleClick = true;
                        // Invoke finds the reset method by its name as a string, so the lock only
                        // clears if that method keeps this exact name.
                        Invoke("CancelPreventDoubleClick", 1f);
                    }
                }
            };

            return item;
        }


        // 卡片展示
        private void FadeInItems()
        {
            if (itemList != null)
            {
                for (int i = 0; i < itemList.Count; i++)
                {
                    // Reads cardList_next at each card's index, so ResetItems must already have
                    // made the counts equal, or an index would be out of range.
                    itemList[i].UpdateData(cardList_next[i]);  // 刷新显示item
                }
            }
        }

        // 卡片渐隐
        private void FadeOutItems()
        {
            if (itemList != null)
            {
                foreach (SubHistoryItem item in itemList)
                {
                    item.FadeOut();
                }
            }
            // Same 0.2 s delay as the FadeInItems scheduled in RefreshUI; the old cards fade
            // before the count changes.
            Invoke("ResetItems", 0.2f);
        }

        // 加载完数据，ite的高度，借以重新对父节点进行item高度的适配
        private void ResetItems()
        {
            //将item个数变为现在的数量
            int k_start = itemList.Count; //之前的数量
            // There must be at least k_end slots in YKCardItemParent, since each new card takes
            // slot i + 1.
            int k_end = cardList_next.Count; //新的数据量
            if (k_start > k_end) //减少节点
            {
                // Removes the element at index k_end again and again. Example: 9 cards and 4
                // entries destroy old indexes 4 to 8.
                while (itemList.Count > k_end)
                {
                    GameObject go = itemList[k_end].gameObject;
                    itemList.Remove(itemList[k_end]);
                    UnityEngine.Object.Destroy(go);
                }
            }
            else if (k_start < k_end) //增加节点
            {
                for (int i = k_start; i < k_end; i++)
                {
                    SubHistoryItem item = CreateItem(i + 1);
                    itemList.Add(item);
                }
            }
        }




        //左右箭头颜色控制
        private void ChangeArrow(Image leftimg, Image rightimg, int counts, int allcounts)
        {
            // Dims the left arrow on page 1 and the right arrow on the last page. Example: counts
            // 1 and allcounts 1 dim both arrows and set isFirstOrLastPage to true.
            if (counts == 1)
            {
                leftimg.color = ColorType.None;
            }
            else
            {
                leftimg.color = ColorType.Normal;
            }

            if (counts == allcounts)
            {
                rightimg.color = ColorType.None;
            }
            else
            {
                rightimg.color = ColorType.Normal;
            }

            if (counts == 1 || counts == allcounts)
            {
                isFirstOrLastPage = true;
            }
            else
            {
                isFirstOrLastPage = false;
            }


        }

        //箭头图标闪烁变化
        private void ShineImage(Image img)
        {
            Color originColor = img.color;
            // Uses DOTween to go to the Slided color for 0.2 s and back to the starting color for
            // 0.2 s. It then sets None or Normal from isFirstOrLastPage as it is at that moment,
            // so a page change during the flash still ends in the right color.
            img.DOColor(ColorType.Slided, 0.2f).OnComplete(() =>
            {
                img.DOColor(originColor, 0.2f).OnComplete(() =>
                {
                    if (isFirstOrLastPage)
                    {
                        img.color = ColorType.None;
                    }
                    else
                    {
                        img.color = ColorType.Normal;
                    }
                });
            });
        }

    }
}
