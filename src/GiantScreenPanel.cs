/*
 * Shows one page of content cards on a giant-screen panel with previous, next and all-movies
 * controls. LoadCardList stores the data and starts a refresh: the current cards fade out, and
 * after 0.2 seconds ResetItems grows or trims the pooled items to match the new count while
 * FadeInItems binds each item to its data. Clicks on the arrows, the cards and the library button
 * go to public Action callbacks, which the owner must assign, and are reported to analytics. Card
 * clicks are ignored for one second after each click.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using WelriRex;

public class GiantScreenPanel : MonoBehaviour
{
    public List<GameObject> YKCardItemParent = new List<GameObject>();
    public YKGiantScreenItem itemPrefab;
    public YKGiantScreenItem CurrentHoverItem;
    public Image LeftImg_CardBoard;
    public Image RightImg_CardBoard;
    public Text AllMovieTitle;
    public VRInteractiveItem AllMovieBtn;
    public GameObject GiantScreenPanelParent;
    public string videoDepotId;
    public string videoDepotName;
    private List<YKGiantScreenItem> itemList = new List<YKGiantScreenItem>();
    private ContentItemVO ContentItemVOPass;
    private IList<ContentItemVO> cardList;
    private IList<ContentItemVO> cardList_next;
    public Action<ContentItemVO> OnCardClick;
    public Action OnPrevious;
    public Action OnNext;
    public Action<ContentItemVO> OnAllMovie;
    /// <summary>
    /// Set after a card click and cleared one second later by CancelPreventDoubleClick; every card
    /// in the panel shares it.
    /// </summary>
    private bool preventDoubleClick;

    void Awake()
    {
        // The child named YKCardItem is the template for all cards and is hidden so only its
        // clones show.
        itemPrefab = this.transform.Find("YKCardItem").GetComponent<YKGiantScreenItem>();
        itemPrefab.gameObject.SetActive(false);
        LeftImg_CardBoard.GetComponent<VRInteractiveItem>().OnClick += CardPanel_OnPrevious;
        RightImg_CardBoard.GetComponent<VRInteractiveItem>().OnClick += CardPanel_OnNext;
        AllMovieBtn.OnClick += CardPanel_OnAllMovie;
    }

    void Start()
    {
    }

    void CardPanel_OnAllMovie()
    {
        if (OnAllMovie != null)
        {
            OnAllMovie(ContentItemVOPass);
            GalnetixUtReportManager.OnAllMovieButtonClick("Page_Cimema", "Click_library", GalnetixUtReportManager.tab_postion);
        }
    }

    private void CardPanel_OnPrevious()
    {
        if (OnPrevious != null)
        {
            OnPrevious();
        }
    }

    private void CardPanel_OnNext()
    {
        if (OnNext != null)
        {
            OnNext();
            GalnetixReportManager.ReportBeltetecGazeHome("right");
        }
    }

    public void LoadCardList(IList<ContentItemVO> list)
    {
        cardList = list;
        RefreshUI(cardList);
        FadeOutItems();
    }

    void ResetItems()
    {
        // Keeps existing items and only adds or removes the difference. For example, 5 items and 3
        // new cards destroy the items at index 3 and 4, while 3 items and 5 cards create items for
        // slots 4 and 5.
        int number_current = itemList.Count;
        int number_next = cardList_next.Count;
        if (number_current > number_next)
        {
            while (itemList.Count > number_next)
            {
                GameObject gob = itemList[number_next].gameObject;
                itemList.Remove(itemList[number_next]);
                Destroy(gob);
            }
        }
        else if (number_current < number_next)
        {
            for (int i = number_current; i < number_next; i++)
            {
                // CreateItem takes a 1-based slot, so YKCardItemParent needs at least as many
                // entries as there are cards.
                YKGiantScreenItem carditem = CreateItem(i + 1);
                itemList.Add(carditem);
            }
        }
    }

    private void CancelPreventDoubleClick()
    {
        preventDoubleClick = false;
    }

    private YKGiantScreenItem CreateItem(int i)
    {
        YKGiantScreenItem item = Instantiate(itemPrefab) as YKGiantScreenItem;
        item.transform.SetParent(YKCardItemParent[i - 1].transform);
        item.transform.localRotation = Quaternion.Euler(0, 0, 0);
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.zero;
        item.gameObject.SetActive(true);
        item.OnClick += () =>
        {
            if (OnCardClick != null && !preventDoubleClick)
            {
	            // Page numbers below 2 count as the first page, and each page counts as five cards
	            // plus the 1-based slot; page 3, slot 2 gives 2 * 5 + 2 = 12.
	            GalnetixUtReportManager.card_position = ((GalnetixDataManager.currentActiveCategory.CurrentPageNum - 1 <= 0) ? 0 : (GalnetixDataManager.currentActiveCategory.CurrentPageNum - 1)) * 5 + i;
                GalnetixUtReportManager.OnCinemaCardButtonClick("Page_Cimema", "Click_tab", GalnetixUtReportManager.tab_postion, "Click_video_card", GalnetixUtReportManager.card_position);
                OnCardClick(item.cardData);
                preventDoubleClick = true;
                // Invoke finds the method by name, so renaming CancelPreventDoubleClick means
                // changing this string too.
                Invoke("CancelPreventDoubleClick", 1f);
            }
        };
        return item;
    }

    private void RefreshUI(IList<ContentItemVO> datas)
    {
        cardList_next = datas;
        FadeOutItems();
        Invoke("FadeInItems", 0.2f);
    }

    public void ShowPageCount(int current, int total)
    {
        LeftImg_CardBoard.transform.GetComponent<YKVRButton>().SetEnable();
        RightImg_CardBoard.transform.GetComponent<YKVRButton>().SetEnable();

        // With zero or one page both arrows are disabled; otherwise the left arrow is disabled on
        // page 1 and the right one on the last page, so current 1 of 3 leaves only the right arrow
        // enabled.
        if (total == 1 || total == 0)
        {
            LeftImg_CardBoard.transform.GetComponent<YKVRButton>().SetDisable();
            RightImg_CardBoard.transform.GetComponent<YKVRButton>().SetDisable();
            return;
        }

        if (current == 1)
        {
            LeftImg_CardBoard.transform.GetComponent<YKVRButton>().SetDisable();
        }
        if (current == total)
        {
            RightImg_CardBoard.transform.GetComponent<YKVRButton>().SetDisable();
        }
    }

    void FadeOutItems()
    {
        if (itemList != null)
        {
            foreach (var item in itemList)
            {
                item.FadeOut();
            }
        }
        Invoke("ResetItems", 0.2f);
    }

    void FadeInItems()
    {
        if (itemList != null)
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                YKGiantScreenItem targetObj = itemList[i];
                // Indexes the data by item position, so cardList_next must have at least as many
                // entries as itemList, which ResetItems arranges.
                ContentItemVO contentItem = cardList_next[i];
                targetObj.UpdateData(contentItem);
            }
        }
    }

    public void SetMovieLibraryID(ContentItemVO contentData)
    {
        ContentItemVOPass = contentData;
        videoDepotId = contentData.data.videoDepotId;
        videoDepotName = contentData.data.videoDepotName;
        RefeshAllMovieText(videoDepotName);
    }

    public void RefeshAllMovieText(string value)
    {
        // Null or empty names fall back to a fixed default title.
        if (value == null || value == string.Empty)
        {
            AllMovieTitle.text = "全部电影";
        }
        else
        {
            AllMovieTitle.text = value;
        }
    }

    public void Show()
    {
        GiantScreenPanelParent.gameObject.SetActive(true);
    }

    public void Hide()
    {
        GiantScreenPanelParent.gameObject.SetActive(false);
    }
}
