/*
 * Shows a page of live-stream cards in one of four layouts, chosen by how many streams are
 * playing. ShowPlayTypePanel must run before cards load: it turns on one layout, selects its slot
 * list and sets PageCount. LoadCardList fades out the current cards, and after 0.2 seconds
 * ResetItems destroys them and builds a fresh card for each entry, choosing the big or small
 * template per card. Arrow and card clicks go to public Action callbacks and are reported to
 * analytics, and card clicks are ignored for one second after each click.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using WelriRex;

public class LivePanel : MonoBehaviour
{
    public enum PlayType
    {
        NoLive = 0,
        OneLive = 1,
        TwoLive = 2,
        ThreeLive = 3
    }

    public List<GameObject> NoLiveItemParent = new List<GameObject>();
    public List<GameObject> OneLiveItemParent = new List<GameObject>();
    public List<GameObject> TwoLiveItemParent = new List<GameObject>();
    public List<GameObject> ThreeLiveItemParent = new List<GameObject>();

    public YKLiveCardItem SmallItemPrefab;
    public YKLiveCardItem BigItemPrefab;
    public YKLiveCardItem CurrentHoverItem;
    public Image LeftImg_CardBoard;
    public Image RightImg_CardBoard;
    public GameObject NoLiveCardParent;
    public GameObject OneLiveCardParent;
    public GameObject TwoLiveCardParent;
    public GameObject ThreeLiveCardList;
    public GameObject LivePanelParent;

    private List<YKLiveCardItem> itemList = new List<YKLiveCardItem>();
    /// <summary>
    /// Slot parents of the active layout; card i is placed under entry i, so the list must hold at
    /// least as many slots as there are cards.
    /// </summary>
    private List<GameObject> CurrentPlayLiveNum = new List<GameObject>();
    private IList<ContentItemVO> cardList;
    private IList<ContentItemVO> cardList_next;
    public Action<ContentItemVO> OnCardClick;
    public Action OnPrevious;
    public Action OnNext;
    public PlayType CurrentPlayType;
    /// <summary>
    /// Cards per page for the active layout, used to turn a page and slot into an overall card
    /// position.
    /// </summary>
    public int PageCount = 0;
    private bool preventDoubleClick;
    private bool LastIsLocal;

    void Awake()
    {
        // Both templates are hidden so only their clones show.
        SmallItemPrefab.gameObject.SetActive(false);
        BigItemPrefab.gameObject.SetActive(false);
        BigItemPrefab.gameObject.SetActive(false);
        LeftImg_CardBoard.GetComponent<VRInteractiveItem>().OnClick += CardPanel_OnPrevious;
        RightImg_CardBoard.GetComponent<VRInteractiveItem>().OnClick += CardPanel_OnNext;
    }

    private void CardPanel_OnPrevious()
    {
        Debug.Log("CardPanel_OnPrevious");
        if (OnPrevious != null)
        {
            OnPrevious();
            GalnetixUtReportManager.OnButtonClick("Page_Live", "Click_live_previous");
        }
    }

    private void CardPanel_OnNext()
    {
        Debug.Log("CardPanel_OnNext");
        if (OnNext != null)
        {
            // The click is reported only when a handler is assigned, so an arrow with no handler
            // neither acts nor reports.
            OnNext();
            GalnetixUtReportManager.OnButtonClick("Page_Live", "Click_live_next");
        }
    }

    public void LoadCardList(IList<ContentItemVO> list)
    {
        cardList = list;
        RefreshUI(cardList);
    }

    void ResetItems()
    {
        // Every card is destroyed and rebuilt rather than reused, because the template can differ
        // per entry; each new card is bound to its data at once.
        for (int i = 0; i < itemList.Count; i++)
        {
            GameObject deleteMe = itemList[i].gameObject;
            Destroy(deleteMe);
        }
        itemList.Clear();
        for (int i = 0; i < cardList_next.Count; i++)
        {
            YKLiveCardItem carditem = CreateItem(i);
            carditem.UpdateData(cardList_next[i]);
            itemList.Add(carditem);
        }
    }

    private void CancelPreventDoubleClick()
    {
        preventDoubleClick = false;
    }

    private YKLiveCardItem CreateItem(int i)
    {
        YKLiveCardItem itemPrefab;
        // A liveStatus of 1 gets the big template; any other value gets the small one.
        if (cardList_next[i].data.liveStatus == 1)
        {
            itemPrefab = BigItemPrefab as YKLiveCardItem;
        }
        else
        {
            itemPrefab = SmallItemPrefab as YKLiveCardItem;
        }

        YKLiveCardItem item = Instantiate(itemPrefab) as YKLiveCardItem;

        item.transform.SetParent(CurrentPlayLiveNum[i].transform);
        item.transform.localRotation = Quaternion.Euler(0, 0, 0);
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.zero;
        item.gameObject.SetActive(true);
        item.OnClick += () =>
        {
            if (OnCardClick != null && !preventDoubleClick)
            {
                // The position is 1-based across pages. For example, page 2 with PageCount 4 at
                // slot 0 gives 1 * 4 + 0 + 1 = 5.
                GalnetixUtReportManager.card_position = (GalnetixDataManager.currentActiveCategory.CurrentPageNum - 1) * this.PageCount + i + 1;
                GalnetixUtReportManager.OnLiveCardButtonClick("Page_Live", "Click_video_card", GalnetixUtReportManager.card_position);
                OnCardClick(item.cardData);
                preventDoubleClick = true;
                // Blocks further card clicks for one second; Invoke finds CancelPreventDoubleClick
                // by its name string.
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

        // Zero or one page disables both arrows; otherwise page 1 disables the left arrow and the
        // last page the right one, so 3 of 3 leaves only the left arrow enabled.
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
        // Runs 0.2 seconds after a refresh; the cards are already bound in ResetItems, so this
        // only records the current cinema-category flag.
        LastIsLocal = GalnetixDataManager.useCinemaCategory;
    }

    public void ShowPlayTypePanel(int playType)
    {
        // Counts above 3 are clamped to the three-stream layout; negative counts reach the
        // default, which hides every layout, sets PageCount to 0 and leaves CurrentPlayLiveNum
        // unchanged.
        if (playType > 3)
        {
            playType = 3;
        }
        // All layouts are hidden first so that at most one stays active after the switch.
        NoLiveCardParent.SetActive(false);
        OneLiveCardParent.SetActive(false);
        TwoLiveCardParent.SetActive(false);
        ThreeLiveCardList.SetActive(false);
        switch (playType)
        {
            // More playing streams leave fewer page slots: 6, 5, 4 and 3 cards for 0 to 3 streams.
            case 0:
                NoLiveCardParent.SetActive(true);
                CurrentPlayLiveNum = NoLiveItemParent;
                PageCount = 6;
                break;
            case 1:
                OneLiveCardParent.SetActive(true);
                CurrentPlayLiveNum = OneLiveItemParent;
                PageCount = 5;
                break;
            case 2:
                TwoLiveCardParent.SetActive(true);
                CurrentPlayLiveNum = TwoLiveItemParent;
                PageCount = 4;
                break;
            case 3:
                ThreeLiveCardList.SetActive(true);
                CurrentPlayLiveNum = ThreeLiveItemParent;
                PageCount = 3;
                break;
            default:
                PageCount = 0;
                break;
        }
    }

    public void Show()
    {
        LivePanelParent.gameObject.SetActive(true);
    }

    public void Hide()
    {
        LivePanelParent.gameObject.SetActive(false);
    }
}
