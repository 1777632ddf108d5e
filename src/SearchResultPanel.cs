/*
 * Shows a page of search results as cards placed into fixed slot objects, plus a title, a "no
 * result" view and two return buttons. LoadCardList stores the list and starts a swap: current
 * cards fade out, and 0.2 s later ResetItems creates or destroys cards until their count matches
 * the new list, while FadeInItems writes each new entry into the card at the same index. Paging is
 * done by the owner: the arrows only raise OnPrevious or OnNext, and ShowPageCount enables or
 * disables the arrows from a page number and a total result count. Card clicks go to OnCardClick,
 * with a shared one-second lock that drops repeated clicks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using WelriRex;

public class SearchResultPanel : MonoBehaviour
{
    public YKSearchResultItem itemPrefab; // item预制

    public Image LeftImg_CardBoard; // 卡片左箭头
    public Image RightImg_CardBoard; // 卡片右箭头

    public Text SearchResultTitle;//"搜索结果-----显示搜索结果的标题
    public GameObject SearchNoResultObj;  //没有搜索到内容的时候显示
    public Text SearchNoResultText; //显示搜索的内容

    public VRInteractiveItem ReturnButton; // 回退
    public VRInteractiveItem SearchReturnButton; // 回退

    public GameObject SearchResultPanelParent;

    /// <summary>
    /// Slot objects, in display order, that cards are parented to; a card for list index n goes
    /// into slot n, so there must be at least as many slots as results on a page.
    /// </summary>
    public List<GameObject> YKCardItemParent = new List<GameObject>(); // 用于显示的父节点

    private List<YKSearchResultItem> itemList = new List<YKSearchResultItem>(); // 用于显示的item列表
    /// <summary>
    /// The list last given to LoadCardList; cardList_next is the one that ResetItems and
    /// FadeInItems actually read.
    /// </summary>
    private IList<ContentItemVO> cardList;
    private IList<ContentItemVO> cardList_next;

    public Action<ContentItemVO> OnCardClick; // 跳转回调函数
    public Action OnPrevious;
    public Action OnNext;
    public Action OnReturn;
    public Action OnBack;

    /// <summary>
    /// Results per page, used only by ShowPageCount to turn a result count into a page count.
    /// </summary>
    public const int PageShowNum = 10;

    /// <summary>
    /// One flag shared by every card, so a click on any card blocks clicks on all cards until it is
    /// cleared.
    /// </summary>
    private bool preventDoubleClick = false; // 不允许1秒内连续链接两次

    private void Awake()
    {
        // The template card must be a child named "YKCardItem"; it is hidden so only its clones
        // are seen, and Awake throws if it is missing.
        itemPrefab = transform.Find("YKCardItem").GetComponent<YKSearchResultItem>();
        itemPrefab.gameObject.SetActive(false);

        LeftImg_CardBoard.GetComponent<VRInteractiveItem>().OnClick += CardPanel_OnPrevious;
        RightImg_CardBoard.GetComponent<VRInteractiveItem>().OnClick += CardPanel_OnNext;

        ReturnButton.OnClick += CardPanel_OnReturn;

        // Both return buttons go to the same handler, which raises OnBack only when a listener is
        // set.
        SearchReturnButton.OnClick += CardPanel_OnReturn;
    }

    private void CardPanel_OnReturn()
    {
        if (OnBack != null)
        {
            Debug.Log("CardPanel_OnReturnCardPanel_OnReturn");
            OnBack();
        }
    }

    // 卡片左箭头点击事件
    private void CardPanel_OnPrevious()
    {
        Debug.Log("CardPanel_OnPrevious");
        if (OnPrevious != null)
        {
            // The report is sent only when a listener exists, so a click with no OnPrevious
            // listener does nothing at all.
            OnPrevious(); // 回调执行页码相减操作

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

            GalnetixReportManager.ReportBeltetecGazeHome ("right");	
        }
    }

    // 加载首页的卡片 
    public void LoadCardList(IList<ContentItemVO> list)
    {
        cardList = list;
        RefreshUI(cardList);  //加载item
        // RefreshUI has already faded the cards and scheduled ResetItems, so this call fades them
        // again and schedules a second ResetItems that finds the counts already equal.
        FadeOutItems(); //渐隐效果
    }

    // 加载完数据，ite的高度，借以重新对父节点进行item高度的适配
    private void ResetItems()
    {
        //将item个数变为现在的数量
        int k_start = itemList.Count; //之前的数量
        int k_end = cardList_next.Count; //新的数据量
        if (k_start > k_end) //减少节点
        {
            // Always removes the element at index k_end until the list shrinks to k_end. Example:
            // 7 cards and 3 results removes and destroys old indexes 3 to 6, one at a time.
            while (itemList.Count > k_end)
            {
                GameObject go = itemList[k_end].gameObject;
                itemList.Remove(itemList[k_end]);
                UnityEngine.Object.Destroy(go);
            }
        }
        else if (k_start < k_end) //增加节点
        {
            // Example: 3 cards and 7 results creates cards for indexes 3 to 6, passing 4 to 7
            // because CreateItem takes a 1-based slot number.
            for (int i = k_start; i < k_end; i++)
            {
                YKSearchResultItem item = CreateItem(i + 1);
                itemList.Add(item);
            }
        }
    }
  

    // 防止过快进入详情页
    private void CancelPreventDoubleClick()
    {
        preventDoubleClick = false;
    }

    // 创建一个卡片对象
    private YKSearchResultItem CreateItem(int i)
    {
        YKSearchResultItem item = UnityEngine.Object.Instantiate<YKSearchResultItem>(itemPrefab); // 创建设备卡片
        // i is 1-based, so slot i-1 is used; an i larger than the number of slots throws.
        item.transform.SetParent(YKCardItemParent[i - 1].transform); // 设置父节点
        item.transform.localRotation = Quaternion.Euler(0f,0f,0f);
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.zero;
        item.gameObject.SetActive(true);
        item.OnClick += () =>  // 页面跳转
        {
            if (OnCardClick != null)
            {
                // Checked inside the handler, so it applies whenever a click happens; Invoke calls
                // the reset by its method name, so renaming CancelPreventDoubleClick would stop
                // the lock from clearing.
                if (!preventDoubleClick)
                {
                    OnCardClick(item.cardData); // 调用页面跳转回调接口
                    preventDoubleClick = true;
                    Invoke("CancelPreventDoubleClick", 1f);
                }
            }
        };

        return item;
    }

    // 刷新视频列表
    private void RefreshUI(IList<ContentItemVO> datas)
    {
        cardList_next = datas;  // 下一批数据
        FadeOutItems();         // 渐隐
        // FadeInItems and the ResetItems scheduled by FadeOutItems share the same 0.2 s delay;
        // FadeInItems indexes cardList_next by itemList's positions, so it needs the card count to
        // already match the new list.
        Invoke("FadeInItems", 0.2f); // 渐显
    }


    // 根据页数设置左右箭头是否可点击
    public void ShowPageCount(int current, int total)
    {
        // Rounds up to whole pages: total 25 gives 25 % 10 = 5 > 0, so 2 + 1 = 3 pages; total 20
        // gives exactly 2; total 0 gives 0.
        int pageTotal = 1;
        if (total % PageShowNum > 0)
        {
            pageTotal = (total / PageShowNum)+1;
        }
        else
        {
            pageTotal = total / PageShowNum;
        }
        // Both arrows are enabled first, so a disabled state from an earlier page never carries
        // over.
        LeftImg_CardBoard.transform.GetComponent<YKVRButton>().SetEnable();
        RightImg_CardBoard.transform.GetComponent<YKVRButton>().SetEnable();
        // With 0 or 1 pages both arrows stay off. Otherwise, for 3 pages, current 1 disables only
        // the left arrow and current 3 only the right one.
        if (pageTotal == 1 || pageTotal == 0)
        {
            LeftImg_CardBoard.transform.GetComponent<YKVRButton>().SetDisable();
            RightImg_CardBoard.transform.GetComponent<YKVRButton>().SetDisable();
        }
        else
        {
            if (current == 1) //page一的时候，left箭头不能点击
            {
                LeftImg_CardBoard.transform.GetComponent<YKVRButton>().SetDisable();
            }
            if (current == pageTotal) //pageTotal 最后一页,right箭头不能点击
            {
                RightImg_CardBoard.transform.GetComponent<YKVRButton>().SetDisable();
            }
        }
    }
    
    private void FadeOutItems()
    {
        if (itemList != null)
        {
            foreach (YKSearchResultItem item in itemList)
            {
                item.FadeOut();
            }
        }
        Invoke("ResetItems", 0.2f);
    }

    // 渐显
    private void FadeInItems()
    {
        if (itemList != null)
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                // Updates each existing card in place with the entry at the same index; any extra
                // entries beyond itemList.Count are not shown.
                itemList[i].UpdateData(cardList_next[i]);  // 刷新显示item
            }
        }
    }


    public void SetSearchResultTitle(string str)
    {
        SearchResultTitle.text = str;
    }

    public void SetSearchNoResultText(string str)
    {
        SearchNoResultText.text = str;
    }

    public void SetSearchNoResultObjDisplay(bool boo)
    {
        SearchNoResultObj.SetActive(boo);
    }

    public void ExitClearCard()
    {
        // Destroys the cards and empties itemList but keeps cardList and cardList_next; the next
        // load rebuilds every card from slot 1.
        for (int i = 0; i < itemList.Count; i++) //清除之前的搜索结果
        {
            UnityEngine.Object.Destroy(itemList[i].gameObject);
        }
        itemList.Clear();
    }
    public void Show()
    {
        // Toggles the panel's parent object, not this component's own GameObject.
        SearchResultPanelParent.gameObject.SetActive(true);
    }


    public void Hide()
    {
        SearchResultPanelParent.gameObject.SetActive(false);
    }
}
