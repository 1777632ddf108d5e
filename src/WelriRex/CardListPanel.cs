/*
 * Shows one page of content cards in slot objects, pages through them and reports clicks.
 * LoadCardList hands a page to RefreshUI, which fades the current items out, has ResetItems
 * rebuild or trim them after 0.2 s, and has FadeInItems bind data to them by position, also after
 * 0.2 s. Pages that hold live-house entries get a separate layout with fixed empty slots and a
 * reused live-house card. A shared one-second lock, released by CancelPreventDoubleClick through
 * Invoke, keeps card and live-house clicks from firing twice. ShowPageCount and ChangeArrow set
 * the arrow state, and the isFirstOrLastPage flag from ChangeArrow decides where ShineImage leaves
 * an arrow's color.
 */
using DG.Tweening;
using HTC.UnityPlugin.Vive;
using Beltetec.Platform.User.Api;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using VRStandardAssets.Utils;
using ProtoBuf;
using AVOSCloud;

namespace WelriRex
{
    public class CardListPanel : MonoBehaviour
    {
        public static CardListPanel subCardlistPanel = null;
        public const int MAX_DISPALY_DOTS = 9;
        public List<GameObject> YKCardItemParent = new List<GameObject>();
        /// <summary>
        /// Set by RefreshUI when the previous page or the new page holds a live-house entry, which
        /// sends ResetItems down its full-rebuild path.
        /// </summary>
        private bool isHaveLiveHousetag = false;
        public YKCardItem CurrentHoverItem;
        public YKCardItem itemPrefab;
        /// <summary>
        /// Cached on first use by GetliveCardItem and cloned as the template for live pages.
        /// </summary>
        YKCardItem liveCardItem;
        public YKCardItem liveHouesCard;

        public GameObject OperationPanel;
        public GameObject LongPressPanel;
        public GameObject TextObject;
        public Text PageNow;
        public Text PageAll;
        public Image LeftImg;
        public Image RightImg;
        public Image Shadow;
        public Image LeftImg_CardBoard;
        public Image RightImg_CardBoard;
        /// <summary>
        /// Written by ChangeArrow for either end of the page range and read in ShineImage's last
        /// callback.
        /// </summary>
        private bool isFirstOrLastPage;

        private List<YKCardItem> itemList = new List<YKCardItem>();
        public int TotalPage = 0;
        private IList<ContentItemVO> cardList;
        /// <summary>
        /// The page being shown or about to be shown; RefreshUI checks the previous page held here
        /// for live-house entries before it replaces it.
        /// </summary>
        private IList<ContentItemVO> cardList_next;

        public Action<ContentItemVO, int> OnCardClick;
        public Action<ContentItemVO> OnCardLiveHouseClick;

        public Action OnPrevious;
        public Action OnNext;

        /// <summary>
        /// Shared lock for card and live-house clicks: a click sets it, and
        /// CancelPreventDoubleClick clears it one second later.
        /// </summary>
        bool preventDoubleClick = false;

        YKCardItem GetliveCardItem()
        {
            if (liveCardItem == null)
            {
                liveCardItem = transform.Find("YKLiveCardItem").GetComponent<YKCardItem>();
            }
            return liveCardItem;
        }

        /// <summary>
        /// Finds and caches the "YKLivehouseParent2" child and attaches its click handler only at
        /// that first lookup, so the handler is attached once; if the field is already set, no
        /// handler is added here.
        /// </summary>
        YKCardItem GetliveHouesCard()
        {
            if (liveHouesCard == null)
            {
                liveHouesCard = transform.Find("YKLivehouseParent2").GetComponent<YKCardItem>();
                liveHouesCard.OnClick += () =>
                {
                    if (OnCardLiveHouseClick != null && !preventDoubleClick)
                    {
                        GalnetixReportManager.ReportVodVV("NewLiveHouse");
                        OnCardLiveHouseClick(liveHouesCard.cardData);
                        preventDoubleClick = true;
                        Invoke("CancelPreventDoubleClick", 1.0f);
                    }
                };
            }
            return liveHouesCard;
        }
        void Awake()
        {
            // The template card stays hidden; CreateItem activates each clone.
            itemPrefab = transform.Find("YKCardItem").GetComponent<YKCardItem>();
            itemPrefab.gameObject.SetActive(false);
            LeftImg_CardBoard.GetComponent<VRInteractiveItem>().OnClick += CardPanel_OnPrevious;
            RightImg_CardBoard.GetComponent<VRInteractiveItem>().OnClick += CardPanel_OnNext;
            TotalPage = 0;
        }

        void Start()
        {
            // Keeps x and z and places the text at local y 0.25.
            TextObject.transform.localPosition = new Vector3(TextObject.transform.localPosition.x, 0.25f, TextObject.transform.localPosition.z);
        }

        /// <summary>
        /// Disables both card-board arrows whatever the argument is.
        /// </summary>
        void ShowGearArrowType(bool isShow)
        {
            LeftImg_CardBoard.transform.GetComponent<YKVRButton>().SetDisable();
            RightImg_CardBoard.transform.GetComponent<YKVRButton>().SetDisable();
        }
        /// <summary>
        /// Enables both arrows, then disables the ones that cannot move: both on a single page, the
        /// left one on page 1 and the right one on the last page. Example: current 3 and total 3
        /// leave left on and right off.
        /// </summary>
        void ShowCardArrow(int current, int total)
        {
            LeftImg_CardBoard.transform.GetComponent<YKVRButton>().SetEnable();
            RightImg_CardBoard.transform.GetComponent<YKVRButton>().SetEnable();
            if (total == 1)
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

        private void CardPanel_OnPrevious()
        {
            Debug.Log("CardPanel_OnPrevious");
            // The page move and both reports happen only when a handler is attached.
            if (OnPrevious != null)
            {
                OnPrevious();
                GalnetixReportManager.ReportBeltetecGazeHome("previous_page");

                GalnetixUtReportManager.OnPageSwitchButtonClick("Page_360", "Click_tab", "Click_local_next");
            }
        }

        private void CardPanel_OnNext()
        {
            Debug.Log("CardPanel_OnNext");
            if (OnNext != null)
            {
                OnNext();
                GalnetixReportManager.ReportBeltetecGazeHome("next_page");

                GalnetixUtReportManager.OnPageSwitchButtonClick("Page_360", "Click_tab", "Click_local_next");
            }
        }

        /// <summary>
        /// RefreshUI swaps the items in on a delay, and SetOperationView turns both card-board
        /// arrows off; ShowPageCount turns them back on through ShowCardArrow.
        /// </summary>
        public void LoadCardList(IList<ContentItemVO> list)
        {
            cardList = list;
            RefreshUI(cardList);
            SetOperationView();
        }
        private void SetOperationView()
        {
            // A null list stops here; any other list disables the arrows.
            if (cardList == null || cardList.Count < 0)
                return;
            ShowGearArrowType(false);
        }
        public void SetTotalPage(int newTotalPage)
        {
            if (TotalPage != newTotalPage)
            {
                TotalPage = newTotalPage;
            }
        }
        /// <summary>
        /// Example: current 2 and total 5 show "2" and "/ 5" and enable both arrows. The arrow
        /// colors are set only when gaze control is off or the gaze circle is not needed.
        /// </summary>
        public void ShowPageCount(int current, int total)
        {
            PageNow.text = current.ToString();
            PageAll.text = "/ " + total.ToString();
            ShowCardArrow(current, total);
            if (!GlobalConfig.VRMode_GazeControl || !GazeCirclePanel.NeedShowGaze)
            {
                ChangeArrow(LeftImg, RightImg, current, total);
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

        /// <summary>
        /// Destroys each item except the live-house card, which is a scene child reused by
        /// GetliveHouesCard and is only hidden. cardList is the list passed to LoadCardList, so
        /// clearing it empties the caller's list too; LoadCardList must have run first, or cardList
        /// is null.
        /// </summary>
        public void ClearItems()
        {
            foreach (var item in itemList)
            {
                if (item.gameObject.name != "liveHouesCard")
                {
                    Destroy(item.gameObject);
                }
                else
                {
                    item.gameObject.SetActive(false);
                }
            }

            itemList.Clear();
            cardList.Clear();
        }

        /// <summary>
        /// Because cardList_next is checked before it is replaced, a page that follows a live-house
        /// page also takes the full rebuild in ResetItems.
        /// </summary>
        void RefreshUI(IList<ContentItemVO> datas)
        {
            isHaveLiveHousetag = false;
            if (cardList_next != null)
            {
                foreach (var i in cardList_next)
                {
                    if (i.isLiveHouse)
                    {
                        isHaveLiveHousetag = true;
                    }
                }
            }
            foreach (var i in datas)
            {
                if (i.isLiveHouse)
                {
                    isHaveLiveHousetag = true;
                }
            }
            // FadeOutItems schedules ResetItems and the next call schedules FadeInItems, both 0.2
            // s out.
            cardList_next = datas;
            //遍历现有Items
            FadeOutItems();
            //创建新的Items
            Invoke("FadeInItems", 0.2f);
        }
        void CancelPreventDoubleClick()
        {
            preventDoubleClick = false;
        }
        /// <summary>
        /// i is the 1-based slot number, so the parent is YKCardItemParent[i - 1]. The first
        /// entry's isLive flag picks the live template or the normal template for the whole page.
        /// </summary>
        YKCardItem CreateItem(int i)
        {
            YKCardItem item;
            if (cardList_next[0].isLive)
            {
                item = Instantiate(GetliveCardItem());
            }
            else
            {
                item = Instantiate(itemPrefab);
            }
            item.transform.SetParent(YKCardItemParent[i - 1].transform);
            item.gameObject.SetActive(true);
            // Resets the clone's local transform so it sits exactly on its slot.
            item.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            item.OnClick += () =>
                {
                    if (OnCardClick != null)
                    {
                        // Card position across the whole list is the number of earlier pages times
                        // ITEM_COUNT_PER_PAGE, plus the slot. Example: page 3, slot 2 gives 2 *
                        // ITEM_COUNT_PER_PAGE + 2, while page 1 or 0 gives just the slot.
                        GalnetixUtReportManager.card_position = (GalnetixDataManager.currentActiveCategory.CurrentPageNum - 1 <= 0 ? 0 : GalnetixDataManager.currentActiveCategory.CurrentPageNum - 1) * CardListProxy.ITEM_COUNT_PER_PAGE + i;

                        GalnetixUtReportManager.On360CardButtonClick("Page_360", "Click_tab", GalnetixUtReportManager.tab_postion, "Click_video_card", i);

                        // The reports above run on every click; the lock holds back only the
                        // callback, which gets a 0-based index.
                        if (!preventDoubleClick)
                        {
                            OnCardClick(item.cardData, i - 1);
                            preventDoubleClick = true;
                            Invoke("CancelPreventDoubleClick", 1.0f);
                        }
                    }
                };
            return item;
        }

        /// <summary>
        /// Binds itemList[i] to cardList_next[i] by position, so in the live-house layout the
        /// live-house card, added last, gets the last entry.
        /// </summary>
        void FadeInItems()
        {
            if (itemList != null)
            {
                for (int i = 0; i < itemList.Count; ++i)
                {
                    itemList[i].UpdateData(cardList_next[i]);
                }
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
        /// <summary>
        /// Makes itemList match cardList_next. Plain pages reuse the existing items, destroying the
        /// surplus from the end or adding items up to ITEM_COUNT_PER_PAGE, while live-house pages
        /// are rebuilt from scratch.
        /// </summary>
        void ResetItems()
        {
            var itemCounts = itemList.Count;
            var cardCounnts = cardList_next.Count;

            if (isHaveLiveHousetag || GetliveHouesCard().gameObject.activeInHierarchy)
            {
                List<ContentItemVO> normalLiveCard = new List<ContentItemVO>();
                List<ContentItemVO> liveHouse = new List<ContentItemVO>();
                // Takes the head item each time until the list is empty; the live-house card is
                // kept and hidden below rather than destroyed.
                for (var i = itemList.Count; i > 0; --i)
                {
                    var child = itemList[0].gameObject; //得到child本身
                    itemList.Remove(itemList[0]);//删除列表中指定顺位的变量
                    if (child.name != "liveHouesCard")
                    {
                        Destroy(child);
                    }
                }
                GetliveHouesCard().gameObject.SetActive(false);
                foreach (var item in cardList_next)
                {
                    // Entries of any type other than 3 or 8 go into neither list.
                    if (item.type == 3)
                    {
                        normalLiveCard.Add(item);
                    }
                    else if (item.type == 8)
                    {
                        liveHouse.Add(item);
                    }
                }
                if (liveHouse.Count > 0)
                {
                    int ccounntt = 0;
                    // Maps the number of normal live cards to a loop bound. With slots 2 and 5
                    // skipped below, 1 card fills slot 1, 2 fill slots 1 and 3, 3 fill slots 1, 3
                    // and 4, and 4 fill slots 1, 3, 4 and 6. Any other count creates no normal
                    // cards.
                    if (normalLiveCard.Count == 1)
                    {
                        ccounntt = 1;
                    }
                    else if (normalLiveCard.Count == 2)
                    {
                        ccounntt = 3;
                    }
                    else if (normalLiveCard.Count == 3)
                    {
                        ccounntt = 4;
                    }
                    else if (normalLiveCard.Count == 4)
                    {
                        ccounntt = 6;
                    }

                    for (int i = 0; i < ccounntt; ++i)
                    {
                        // Indices 1 and 4, which are slots 2 and 5, stay empty in this layout.
                        if (i != 1 && i != 4)
                        {
                            var item = CreateItem(i + 1);
                            item.name = "liveCard";
                            itemList.Add(item);
                        }
                    }

                    GetliveHouesCard().gameObject.SetActive(true);
                    GetliveHouesCard().name = "liveHouesCard";
                    // Added last, so FadeInItems gives it the last entry of the page.
                    itemList.Add(GetliveHouesCard());
                }
                else
                {
                    // Without live-house entries, the type-3 count is used if there are any;
                    // otherwise the page size, capped at ITEM_COUNT_PER_PAGE. Example: 7 entries
                    // with none of type 3 give min(7, ITEM_COUNT_PER_PAGE) items.
                    int normalCount = normalLiveCard.Count > 0 ? normalLiveCard.Count : Math.Min(cardCounnts, CardListProxy.ITEM_COUNT_PER_PAGE);
                    for (int i = 0; i < normalCount; ++i)
                    {
                        var item = CreateItem(i + 1);
                        item.name = "liveCard";
                        itemList.Add(item);

                    }
                }
            }
            else if (itemCounts > cardCounnts)
            {
                // Removes the item at index cardCounnts until the counts match, dropping the
                // surplus from the end. Example: 6 items and 4 entries destroy the items at
                // indices 4 and 5.
                while (itemList.Count > cardCounnts)
                {
                    var child1 = itemList[cardCounnts].gameObject; //得到child本身
                    itemList.Remove(itemList[cardCounnts]);//删除列表中指定顺位的变量
                    Destroy(child1);
                }
            }
            else if (itemCounts < cardCounnts)
            {
                for (int i = itemCounts; i < cardCounnts; ++i)
                {
                    // Stops adding once ITEM_COUNT_PER_PAGE slots are used.
                    if (i >= CardListProxy.ITEM_COUNT_PER_PAGE)
                    {
                        return;
                    }
                    var item = CreateItem(i + 1);
                    itemList.Add(item);
                }
            }
        }

        /// <summary>
        /// The left arrow fades to None on page 1 and the right arrow on the last page; otherwise
        /// each is Normal. Example: counts 1 and allcounts 1 fade both.
        /// </summary>
        void ChangeArrow(Image leftimg, Image rightimg, int counts, int allcounts)
        {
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
                isFirstOrLastPage = true;
            else
                isFirstOrLastPage = false;
        }

        /// <summary>
        /// Flashes to Slided over 0.2 s, goes back to the color it had over 0.2 s, then sets None
        /// or Normal from isFirstOrLastPage.
        /// </summary>
        void ShineImage(Image img)
        {
            var originColor = img.color;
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

        /// <summary>
        /// Any other ShineArrowType value does nothing.
        /// </summary>
        public void ShineArrow(ShineArrowType type)
        {
            if (type == ShineArrowType.ShineLeftArrow)
            {
                ShineImage(LeftImg);
            }
            else if (type == ShineArrowType.ShineRightArrow)
            {
                ShineImage(RightImg);
            }
        }


    }
}
