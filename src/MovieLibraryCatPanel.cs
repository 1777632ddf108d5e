/*
 * Builds the video library's category tabs in fixed slots and pages through the categories when
 * there are more of them than slots. LoadCategoryList hands a non-empty list to RefreshUI, which
 * labels the slots, selects the first, and runs CategoryClick. CategoryClick rebuilds the option
 * buttons for the category found from CategoryPage and SelectPosition together. Paging changes
 * CategoryPage, relabels every slot and selects the first or last slot of the new page. Picking an
 * option labels the selected tab, records the option's value, notifies OnUpdateOpions and closes
 * the options panel.
 */
using System.Collections.Generic;
using UnityEngine;
using WelriRex;
using VRStandardAssets.Utils;
using UnityEngine.UI;
using System;
using YTapping;
using LitJson;

/// <summary>
/// Category tabs and their filter options for the video library. Selecting a tab rebuilds that
/// tab's option buttons, and picking an option records it for that tab's category.
/// </summary>
[ExecuteInEditMode]
public class MovieLibraryCatPanel : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// 当前筛选类目
    /// </summary>
    public YKMovieLibreryCategoryItem CurrentSelectItem;
    /// <summary>
    /// 类目按钮模板预设
    /// </summary>
    public YKMovieLibreryCategoryItem itemPrefab;
    public GameObject[] tabItemList04;
    /// <summary>
    /// Fixed tab slots, each holding a category item in its children; its length sets the most tabs
    /// shown at once.
    /// </summary>
    public GameObject[] tabItemList05;
    public Transform TextScreeenParent;
    public Transform TextClickBg;
    public Text MovieLibraryPanelTitle;
    /// <summary>
    /// 视频库筛选列表的单个面板
    /// </summary>
    public GameObject PanelParent;
    /// <summary>
    /// 筛选条件碰撞器
    /// </summary>
    public VRInteractiveItem ClickStopBoxCollider;
    public VRInteractiveItem ClickStopBoxColliderLeft;
    public VRInteractiveItem ClickStopBoxColliderRight;
    /// <summary>
    /// 类目选项预设
    /// </summary>
    public YKScreenOptionsItem OptionsItemPrefab;
    /// <summary>
    /// Step between option buttons; the negative Y makes each new row sit below the last.
    /// </summary>
    private const int SpacingX = 119, SpacingY = -47;
    private List<ResultContentsMovieLibrary> datas;
    private int CategoryCounts;
    /// <summary>
    /// Slot index within the current page, from 0 to itemList.Count - 1.
    /// </summary>
    private int SelectPosition;
    /// <summary>
    /// Static, so it is shared by every instance; it is set only when a library is loaded.
    /// </summary>
    public static int BeSelectedID;
    private List<ResultContentsMovieLibrary> categoryList;
    /// <summary>
    /// Zero-based page of categories currently shown in the slots.
    /// </summary>
    private int CategoryPage;
    private List<Text> TextScreeenList = new List<Text>();
    /// <summary>
    /// Option buttons now on screen; each CategoryClick destroys and rebuilds them.
    /// </summary>
    private List<YKScreenOptionsItem> OptionsItemPrefabList = new List<YKScreenOptionsItem>();
    /// <summary>
    /// Slots that have held a category, in slot order; their count is the page size for paging and
    /// index maths.
    /// </summary>
    private List<YKMovieLibreryCategoryItem> itemList = new List<YKMovieLibreryCategoryItem>();
    private List<Text> MovieOptionsTextList = new List<Text>();

    public System.Action<ContentItemVO, int> OnCategoryClick;
    public System.Action OnPrevious, OnNext,OnUpdateOpions;

    /// <summary>
    /// Paging back runs regardless; the report is sent only when OnPrevious has a handler.
    /// </summary>
    void CategoryPanel_OnPrevious()
    {
        RefreshCategoryItemTitle(false);
        if (OnPrevious != null)
        {
            GalnetixReportManager.ReportBeltetecGazeHome("up");
        }

    }

    /// <summary>
    /// Paging forward runs regardless; the report is sent only when OnNext has a handler.
    /// </summary>
    void CategoryPanel_OnNext()
    {
        RefreshCategoryItemTitle(true);
        if (OnNext != null)
        {
            GalnetixReportManager.ReportBeltetecGazeHome("down");
        }

    }

    /// <summary>
    /// 当前类目数据
    /// </summary>
    /// <param name="list"></param>
    public void LoadCategoryList(List<ResultContentsMovieLibrary> list)
    {
        // A null or empty list is ignored, keeping the categories already shown.
        if (list != null && list.Count > 0)
        {
            categoryList = list;
            RefreshUI(categoryList);

        }
    }

    private void CategoryClick()
    {
        // Checks categoryList, not itemList, so this returns only when no categories are loaded.
        if (ItemListIsEmpty())
        {
            return;
        }
        // 切换按钮状态
        if (CurrentSelectItem != itemList[SelectPosition])
        {
            CurrentSelectItem = itemList[SelectPosition];
            foreach (var item in itemList)
            {
                if (item != CurrentSelectItem)
                {
                    item.SetUnselected();
                }
            }
        }

        CurrentSelectItem.SetSelected();

        // The channel report goes out only when OnCategoryClick has a handler.
        if (OnCategoryClick != null)
        {
            GalnetixReportManager.ReportkoovrChannelClick(CurrentSelectItem.categoryData.name);

        }
        //加载电影二级条件模块
        for (int i = 0; i < OptionsItemPrefabList.Count; i++)
        {
            Destroy(OptionsItemPrefabList[i].gameObject);
        }

        OptionsItemPrefabList.Clear();

        // The selected slot's category in the whole list: its page times the slots, plus the slot.
        var opionsList = datas[CategoryPage * itemList.Count + SelectPosition].options;
        for (int j = 0; j < opionsList.Count; j++)
        {
            CreateItem(j, opionsList);
        }
    }


    private void RefreshUI(List<ResultContentsMovieLibrary> datas)
    {
        this.datas = datas;
        CategoryCounts = datas.Count;
        // One tab for each fixed slot in tabItemList05; slots past the last category are blanked
        // and stay out of itemList. A slot already listed, from an earlier library, keeps its one
        // click handler.
        for (var i = 0; i < tabItemList05.Length; i++)
        {
            // Slots are reused from the scene rather than instantiated.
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

            // A tab click opens the options panel and selects the slot from ItemId modulo the slot
            // count; with 5 slots, ItemId 7 selects slot 2.
            item.GetComponent<VRInteractiveItem>().OnClick += () => {
                ShowTextScreeenPanel();
                DownCategoryItem(item.GetComponent<YKMovieLibreryCategoryItem>().ItemId);
            };

        }
        // LoadCategoryList passes only non-empty lists, so slot 0 holds a category here.
        CurrentSelectItem = itemList[0];
        CurrentSelectItem.SetSelected();
        SelectPosition = 0;
        BeSelectedID = CurrentSelectItem.ItemId;
        CategoryClick();
    }

    /// <summary>
    /// 刷新类目显示标题
    /// </summary>
    /// <param name="isNext"></param>
    private void RefreshCategoryItemTitle(bool isNext)
    {
        // Moves one page and relabels every slot. Forward stops when the next page would start
        // past the last category.
        int pageNums = itemList.Count;
        if (isNext)
        {
            // The last page is (count - 1) / slots: 10 categories over 5 slots end on page 1, 12
            // on page 2 holding 2 items.
            if ((CategoryCounts - 1) / pageNums >= (CategoryPage + 1))
            {
                CategoryPage++;
            }
            else
            {
                return;
            }
        }
        else
        {
            // Already on the first page, so nothing changes.
            if (CategoryPage == 0)
            {
                return;
            }
            else
            {
                CategoryPage--;
            }
        }

        for (int i = 0; i < pageNums; i++)
        {
            YKMovieLibreryCategoryItem item = itemList[i].GetComponentInChildren<YKMovieLibreryCategoryItem>();

            // With 12 categories, 5 slots and page 2, indexes 10 and 11 are filled and slots 2 to
            // 4 are blanked.
            int index = CategoryPage * pageNums + i;
            if (index < CategoryCounts)
            {
                item.UpdateData(categoryList[index], index);
                item.DisableCollider();

                if (isNext)
                {
                    // Only slot 0 starts a page, so paging forward selects the first slot. Paging
                    // back selects the last slot, which is always filled because every earlier
                    // page is full.
                    if (index % pageNums == 0)
                    {
                        SelectPosition = 0;
                        CategoryClick();
                    }
                }
                else
                {
                    if (index % pageNums == pageNums - 1)
                    {
                        SelectPosition = pageNums - 1;
                        CategoryClick();
                    }
                }

            }
            else
            {
                item.YKText.text = string.Empty;
                item.EnableCOllider();
                item.SetUnselected();
            }
        }
    }

    public void ShowView()
    {
        PanelParent.SetActive(true);
    }

    public void HideView()
    {
        PanelParent.SetActive(false);
    }

    public void MoveToPosition(int index)
    {
        MoveSlider(index);
    }

    public void MoveSlider(int index)
    {
        // The modulo keeps the position inside one page; CategoryClick then adds the page offset.
        SelectPosition = index % itemList.Count;
        CategoryClick();
    }

    private void DownCategoryItem(int index)
    {
        MoveToPosition(index);
    }
    private YKMovieLibreryCategoryItem CreateItemVersion2(int number)
    {
        return tabItemList05[number].GetComponentInChildren<YKMovieLibreryCategoryItem>();
    }

    private void ClearItems()
    {
        foreach (var item in itemList)
        {
            if (item != null)
            {
                Destroy(item.gameObject);
            }
        }
        itemList.Clear();
    }

    private bool ItemListIsEmpty()
    {
        // True when no category list has been loaded or it is empty; itemList isn't consulted.
        return categoryList == null || !(categoryList.Count > 0);
    }

    public void SetMovieLibraryPanelTitleValue(ContentItemVO vo)
    {
        MovieLibraryPanelTitle.text = vo.data.videoDepotName;
    }

    /// <summary>
    /// 创建一个视频库模块条件按钮
    /// </summary>   
    private YKScreenOptionsItem CreateItem(int i, List<string[]> opions)
    {
        // Options fill a grid five wide from the prefab's position, with its fractions truncated.
        // Option 7 lands in column 2, row 1: x is 238 plus the prefab's x, and y is -47 plus its
        // y.
        int ItemPrefabPosition_x = 0;
        int ItemPrefabPosition_y = 0;
        ItemPrefabPosition_x = (i % 5) * SpacingX + (int)OptionsItemPrefab.transform.localPosition.x;
        ItemPrefabPosition_y = (i / 5) * SpacingY + (int)OptionsItemPrefab.transform.localPosition.y;
        var item = GameObject.Instantiate<YKScreenOptionsItem>(OptionsItemPrefab);
        item.transform.SetParent(TextScreeenParent);
        item.transform.localRotation = Quaternion.Euler(0, 0, 0);
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = new Vector3(ItemPrefabPosition_x, ItemPrefabPosition_y, -79.99992f);

        OptionsItemPrefabList.Add(item);

        item.gameObject.SetActive(true);
        // Each option is a pair of strings: the label shown at [0] and the filter value at [1].
        item.UpdateData(opions[i][0]);
        item.ImageWordBg.gameObject.SetActive(false);
        item.OnClick += () =>
        {

            for (int j = 0; j < itemList.Count; j++)
            {
                // The choice is stored under the category's place in the whole list, as the
                // filters are seeded: the page times the slots, plus the slot.
                if (itemList[j] == CurrentSelectItem)
                {
                    itemList[j].SetItemTitleLabel(opions[i][0]);
                    //column_id筛选字段
                    MovieLibrarySelectProxy.Instance.UpdateCurrentSelectopions(CategoryPage * itemList.Count + j, opions[i][1]);
                }
            }

            // After the choice is stored, listeners are told, and then the panel closes.
            if (OnUpdateOpions != null)
            {
                OnUpdateOpions();
            }

            HideTextScreenPanel();
        };

        return item;
    }

    void Start()
    {
        ItemPrefabX = OptionsItemPrefab.transform.localPosition.x;
        ItemPrefabY = OptionsItemPrefab.transform.localPosition.y;
        // All three stop colliders close the options panel, which also starts hidden.
        ClickStopBoxCollider.OnClick += StopScreeningConditions;
        ClickStopBoxColliderLeft.OnClick += StopScreeningConditions;
        ClickStopBoxColliderRight.OnClick += StopScreeningConditions;
        HideTextScreenPanel();
    }

    /// <summary>
    /// 停止筛选条件
    /// </summary>
    private void StopScreeningConditions()
    {
        HideTextScreenPanel();
    }

    private float ItemPrefabX;
    private float ItemPrefabY;

    /// <summary>
    /// 显示条件文字筛选面板
    /// </summary>
    public void ShowTextScreeenPanel()
    {
        TextScreeenParent.gameObject.SetActive(true);
    }

    /// <summary>
    /// 隐藏条件文字筛选面板
    /// </summary>
    public void HideTextScreenPanel()
    {
        TextScreeenParent.gameObject.SetActive(false);
    }
}
