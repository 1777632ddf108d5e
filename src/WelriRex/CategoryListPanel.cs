/*
 * Shows a row of category tabs, pages through them with back and next buttons, and reports the
 * selected category through OnCategoryClick. LoadCategoryList binds the first entries to the tab
 * slots and selects the first one. RefreshCategoryItemTitle rebinds the slots to another page of
 * the list and selects its first or last tab. Slot clicks, MoveSlider and paging all end in
 * CategoryClick, which marks the selection, resets or keeps the category's remembered page and
 * reports the click. SaveCategoryPn stores a page number that a later click can hand back.
 */
using DG.Tweening;
using HTC.UnityPlugin.Vive;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;

namespace WelriRex
{
    [ExecuteInEditMode]
    public class CategoryListPanel : MonoBehaviour
    {
        public YKCategoryItem CurrentSelectItem;
        public int LastSelectItemCategoryID = 0;
        public YKCategoryItem itemPrefab;
        public GameObject OperationPanel;
        public GameObject categorytable;
        public GameObject[] tabItemList;
        public YKVRButton backBT;
        public YKVRButton nextBT;
        /// <summary>
        /// Total number of categories loaded, across all pages.
        /// </summary>
        private int CategoryCounts = 0;
        /// <summary>
        /// Index into itemList of the selected slot.
        /// </summary>
        private int SelectPosition = 0;
        public static int BeSelectedID = 0;
        IList<ContentItemVO> categoryList;
        /// <summary>
        /// Zero-based page of categories now shown in the slots.
        /// </summary>
        private int CategoryPage = 0;
        /// <summary>
        /// Slots bound on the first load; RefreshCategoryItemTitle uses its count as the page size.
        /// </summary>
        List<YKCategoryItem> itemList = new List<YKCategoryItem>();

        public Action<ContentItemVO, int> OnCategoryClick;
        public Action OnPrevious;
        public Action OnNext;

        void Awake()
        {
            backBT.GetComponent<VRInteractiveItem>().OnClick += CategoryPanel_OnPrevious;
            nextBT.GetComponent<VRInteractiveItem>().OnClick += CategoryPanel_OnNext;
            // Paging starts at page 0, so there is nothing to go back to.
            backBT.SetDisable();
            backBT.DisableCollider();
        }

        /// <summary>
        /// Paging runs whether or not OnPrevious is set; the handler only gates the report.
        /// </summary>
        public void CategoryPanel_OnPrevious()
        {
            if (backBT.isDisable)
                return;
            RefreshCategoryItemTitle(false);
            if (OnPrevious != null)
            {
                GalnetixReportManager.ReportBeltetecGazeHome("previous_tab");
            }
        }

        public void CategoryPanel_OnNext()
        {
            if (nextBT.isDisable)
                return;
            RefreshCategoryItemTitle(true);
            if (OnNext != null)
            {
                GalnetixReportManager.ReportBeltetecGazeHome("next_tab");
            }
        }

        public void LoadCategoryList(IList<ContentItemVO> list)
        {
            if (list != null && list.Count > 0)
            {
                categoryList = list;
                RefreshUI(categoryList);
            }
        }

        public void ShowView()
        {
            gameObject.SetActive(true);
            OperationPanel.SetActive(true);
        }

        public void HideView()
        {
            gameObject.SetActive(false);
            OperationPanel.SetActive(false);
        }

        public void MoveToPosition(int index)
        {
            MoveSlider(index);
        }

        public void MoveSlider(int index)
        {
            // Wraps the index into the slot range; example: index 7 with 5 slots selects slot 2.
            // itemList must not be empty, because a modulo by zero throws.
            SelectPosition = index % itemList.Count;
            CategoryClick();
        }

        void CategoryClick()
        {
            // True when no category data is loaded, whatever itemList holds.
            if (ItemListIsEmpty())
            {
                return;
            }

            // Only a change of category unselects the other slots; a repeat click keeps
            // CurrentSelectItem and just marks it again.
            if (LastSelectItemCategoryID != itemList[SelectPosition].categoryData.CategoryId)
            {
                CurrentSelectItem = itemList[SelectPosition];

                foreach (var child in itemList)
                {
                    if (child != CurrentSelectItem)
                    {
                        child.SetUnselected();
                    }
                }
            }
            CurrentSelectItem.SetSelected();

            LastSelectItemCategoryID = itemList[SelectPosition].categoryData.CategoryId;
            if (OnCategoryClick != null)
            {
                // The remembered page is kept only when ClickItemNumber is 1; otherwise the
                // category opens at page 0.
                if (CurrentSelectItem.categoryData.ClickItemNumber != 1)
                {
                    CurrentSelectItem.categoryData.pageCurrent = 0;
                }

                // Tab position counts five tabs per page: page 1, slot 2 gives 1 * 5 + 2 + 1 = 8.
                GalnetixUtReportManager.tab_postion = (this.CategoryPage) * 5 + SelectPosition + 1;
                GalnetixUtReportManager.OnTabButtonClick("Page_360", "Click_tab", GalnetixUtReportManager.tab_postion, LastSelectItemCategoryID);

                GalnetixReportManager.ReportkoovrChannelClick(CurrentSelectItem.categoryData.name);

                OnCategoryClick(CurrentSelectItem.categoryData, itemList[SelectPosition].categoryData.pageCurrent);
            }
        }

        void RefreshUI(IList<ContentItemVO> datas)
        {
            CategoryCounts = datas.Count;
            // Binds one data entry per tab slot and blanks the slots past the last entry, which stay
            // out of itemList. A slot already listed keeps its one click handler.
            for (int i = 0; i < tabItemList.Length; ++i)
            {
                var item = CreateItemVersion2(i);
                if (i >= datas.Count)
                {
                    item.YKText.text = string.Empty;
                    item.EnableCOllider();
                    continue;
                }
                item.UpdateData(datas[i], i);
                if (itemList.Contains(item))
                    continue;
                itemList.Add(item);

                item.GetComponent<VRInteractiveItem>().OnClick += () =>
                {
                    DownCategoryItem(item.GetComponent<YKCategoryItem>().ItemId);
                };
            }

            // Selects the first slot and reports it through CategoryClick.
            SelectPosition = 0;
            CurrentSelectItem = itemList[SelectPosition];

            BeSelectedID = CurrentSelectItem.ItemId;

            CategoryClick();
        }

        private void RefreshCategoryItemTitle(bool isNext)       //设置左右按钮
        {
            int minCount = itemList.Count;
            if (isNext)
            {
                // Moves forward only if another page starts before the last category. Example with
                // 5 slots: 12 categories allow pages 0 to 2, and next turns off on reaching page 2
                // (12 / 5). 10 categories allow pages 0 and 1, and the second check turns next off
                // on page 1 because 10 divides evenly.
                if ((CategoryCounts - 1) / minCount >= CategoryPage + 1)
                {
                    CategoryPage++;
                    backBT.SetEnable();
                    if (CategoryPage == (CategoryCounts / minCount))
                    {
                        nextBT.SetDisable();
                    }
                    if (((CategoryCounts % minCount) == 0) && (CategoryPage + 1 == CategoryCounts / minCount))
                    {
                        nextBT.SetDisable();
                    }
                }
                else
                    return;
            }
            else
            {
                if (CategoryPage == 0)
                    return;
                CategoryPage--;
                nextBT.SetEnable();
                if (CategoryPage == 0)
                {
                    backBT.SetDisable();
                }
            }

            for (int i = 0; i < minCount; i++)  //更新category数据
            {
                YKCategoryItem item = itemList[i].GetComponentInChildren<YKCategoryItem>();
                // Slot i on page p shows category p * minCount + i; slots past the end are blanked
                // and unselected.
                int index = CategoryPage * minCount + i;
                if (index < CategoryCounts)
                {
                    item.UpdateData(categoryList[index], index);
                    item.DisableCollider();
                }
                else
                {
                    item.YKText.text = string.Empty;
                    item.EnableCOllider();
                    item.SetUnselected();
                }
            }

            // Going forward lands on the first slot and going back on the last, and that tab is
            // then clicked.
            if (isNext)
            {
                SelectPosition = 0;
                CategoryClick();
            }
            else
            {
                SelectPosition = minCount - 1;
                CategoryClick();
            }
        }

        /// <summary>
        /// The clicked item's ItemId is used as its slot position.
        /// </summary>
        private void DownCategoryItem(int index)
        {
            MoveToPosition(index);
        }

        YKCategoryItem CreateItemVersion2(int number)
        {
            return tabItemList[number].GetComponentInChildren<YKCategoryItem>();
        }

        bool ItemListIsEmpty()
        {
            return categoryList == null || !(categoryList.Count > 0);
        }
        /// <summary>
        /// Stores the page only when the info is for the category in the selected slot.
        /// </summary>
        public void SaveCategoryPn(CategoryListProxy.CategoryInfo info)
        {
            if (itemList != null && categoryList != null)
            {
                if (info.GetCategoryId() == itemList[SelectPosition].categoryData.CategoryId)
                {
                    itemList[SelectPosition].categoryData.pageCurrent = info.GetCategoryPn();
                }
            }
        }

        void Start()
        {

        }

        void Update()
        {

        }
    }
}
