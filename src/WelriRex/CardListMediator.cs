/*
 * Mediates one card grid panel. Separate instances are registered under the home, live and
 * sub-list names, each with its own CardListPanel. Panel paging and slide input send
 * LOAD_CARD_PREVIOUS_PAGE or LOAD_CARD_NEXT_PAGE with a new lock id. Card clicks open an album
 * page, a live preview, video playback or the live-house waiting room. On REFRESH_CARD_LIST, the
 * panel is redrawn from CardListProxy items and the current category's page counts, but only if
 * LockManager still accepts the lock id. Each handled notification is ignored while the panel's
 * object is inactive in the hierarchy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using static VRStandardAssets.Utils.VRInput;


namespace WelriRex
{
    public class CardListMediator : Mediator, IMediator
    {
        public const string NAME_HOME = "CardListMediator_HOME";
        public const string NAME_LIVE = "CardListMediator_LIVE";
        public const string NAME_SUBLIST = "CardListMediator_SUBLIST";
        public string playFrom;


        SLIDESTATE LastSlidState;
        private CardListProxy menuProxy; //菜单
        /// <summary>
        /// False until CardListRefresh has drawn the list once. PageTabPano360 passes it to
        /// ShowCardListPanel so stored items are drawn on that first showing.
        /// </summary>
        public bool FirstUpdateComplete;

        public CardListMediator(CardListPanel ViewComponent, string name) : base(name, ViewComponent)
        {
            View.OnCardClick += CardItem_OnClick;
            View.OnCardLiveHouseClick += EnterLiveHouse;
            View.OnPrevious += CardPanel_OnPrevious;
            View.OnNext += CardPanel_OnNext;
        }

        private CardListPanel View
        {
            get
            {
                return (CardListPanel)ViewComponent;
            }
        }

        private void CardPanel_OnPrevious()
        {
            // Each page request carries a new lock id. The redraw that follows happens only if
            // LockManager still accepts that id when REFRESH_CARD_LIST arrives.
            ApplicationFacade.Instance.SendNotification("LOAD_CARD_PREVIOUS_PAGE", LockManager.Instance.GenNextLoadCardListLockId());
        }

        private void CardPanel_OnNext()
        {
            ApplicationFacade.Instance.SendNotification("LOAD_CARD_NEXT_PAGE", LockManager.Instance.GenNextLoadCardListLockId());
        }

        private void CardItem_OnClick(ContentItemVO cardItem, int currentIndex)
        {
            // Input is blocked for 3 seconds through VRBlock before any navigation starts.
            SingletonMono<VRBlock>.Instance.blockInput(3f);
            
            WelriRexIntent intent = new WelriRexIntent();
            intent.PutData("data", cardItem);
            // An album switches the data manager to the album category, records the item as the
            // current album and opens PageSubCardList, which reads the item back from the intent
            // key "data".
            if (cardItem.isAlbum)
            {
                GalnetixDataManager.currentAlbum = new CurrentCategoryInfo(cardItem);
                GalnetixDataManager.SetUseAlbumCategory();
                GalnetixReportManager.ReportkoovrAlbumClick(GalnetixDataManager.currentPano360Category.data.name);
                GalnetixReportManager.ReportBeltetecGazeHome("videocollection");
                WelriRexPage.ShowPage<PageSubCardList>(intent);
            }
            else
            {
                // The click is refused with a 2-second toast only when all of these hold: the item
                // is paid (1), the user is VIP, and the try type is exactly "cannot". Any other
                // combination falls through to preview or playback.
                if (cardItem.data.paid == 1 && GalnetixUserManager.Instance.isVIP && !string.IsNullOrEmpty(cardItem.data.GetOrSetTryType) && cardItem.data.GetOrSetTryType.Equals("cannot"))
                {
                    GalnetixToast.Show("该视频不支持试看", 2f);
                    return;
                }

                // Only a live item whose status is LIVE_NOT_READY opens the preview page. Every
                // other card, live or not, opens video playback.
                if (cardItem.isLive && cardItem.liveStatus == ContentItemVO.LIVE_NOT_READY)
                {
                    GalnetixScreenFadeOut.FadeBlack2Black(() => {
                        WelriRexPage.ShowPage<PageLivePreview>(intent);
                        // firstIndex and, in the branch below, entryVideoId are assigned inside
                        // the fade callback after ShowPage, not at click time.
                        GalnetixDataManager.currentActiveCategory.firstIndex = currentIndex;
                    });
                }
                else
                {
                    GalnetixScreenFadeOut.FadeBlack2Black(() => {
                        WelriRexPage.ShowPage<PagePlayVideo>(intent);
                        GalnetixDataManager.currentActiveCategory.firstIndex = currentIndex;
                        PagePlayVideo.entryVideoId = cardItem.videoID;
                        GalnetixReportManager.ReportBeltetecGazeHome("play");
                        ApplicationFacade.Instance.SendNotification("REPORT_VODVV");
                    });
                }
            }
        }

        private void EnterLiveHouse(ContentItemVO cardItem)
        {
            GalnetixReportManager.ReportInLiveHouse();
            // The waiting room is shown first, and START_PLAY_LIVEHOUSE is sent with the card
            // inside the same fade callback.
            GalnetixScreenFadeOut.FadeBlack2Black(() =>
            {
                WelriRexPage.ShowPage<PageWaitingRoom>();
                ApplicationFacade.Instance.SendNotification("START_PLAY_LIVEHOUSE", cardItem);
            });
            
        }

        /// <summary>
        /// With the default true, the panel is only shown. False first redraws from CardListProxy
        /// items when there is at least one; with a null or empty list, the panel is shown as it
        /// was.
        /// </summary>
        public void ShowCardListPanel(bool firstUpdateComplete = true)
        {
            if (!firstUpdateComplete)
            {
                CardListProxy cardListProxy = (CardListProxy)Facade.RetrieveProxy(CardListProxy.NAME);
                if ((cardListProxy.Items != null) && (cardListProxy.Items.Count > 0))
                {
                    CardListRefresh(cardListProxy.Items);
                }
            }
            View.ShowView();

        }

        //数据改变后刷新重绘过程
        public void CardListRefresh(IList<ContentItemVO> items)
        {
            // With no active category there are no page counts, so nothing is drawn and
            // FirstUpdateComplete is left as it was.
            if (GalnetixDataManager.currentActiveCategory == null)
            {
                return;
            }
            
            View.SetTotalPage(GalnetixDataManager.currentActiveCategory.TotalPageCount);
            View.LoadCardList(items);
            View.ShowPageCount(GalnetixDataManager.currentActiveCategory.CurrentPageNum, GalnetixDataManager.currentActiveCategory.TotalPageCount);
            // Set after the first draw, even when the list is empty.
            FirstUpdateComplete = true;
            // With items, the empty panel is hidden. With none, the history message (1) or local
            // message (2) is shown only when that page is on top, and HIDE_FLIPBUTTON is sent in
            // every empty case.
            if (items.Count > 0)
            {
                EmpityPanel.Instance.Hide();
            }
            else
            {
                if (WelriRexPage.IsTopPage<PageHistoryVideo>())
                {
                    EmpityPanel.Instance.SwitchHistoryLocalEmpity(1);
                }
                else if (WelriRexPage.IsTopPage<PageLocalVideo>())
                {
                    EmpityPanel.Instance.SwitchHistoryLocalEmpity(2);
                }
                //隐藏掉无内容时的翻页按钮
                ApplicationFacade.Instance.SendNotification("HIDE_FLIPBUTTON");
            }
        }

        public void HideCardListPanel()
        {
            View.HideView();
        }

        public void ClearItems()
        {
            View.ClearItems();
        }

        public override void OnRegister()
        {
            base.OnRegister();
            // The panel starts hidden; pages show it from their Active.
            View.HideView();
            menuProxy = Facade.RetrieveProxy(CardListProxy.NAME) as CardListProxy;
        }

        public override IEnumerable<string> ListNotificationInterests
        {
            get
            {
                return new List<string>() { "REFRESH_CARD_LIST", "INPUT_SLIDE_LEFT", "INPUT_SLIDE_RIGHT"};
            }
        }


        public override void HandleNotification(INotification note)
        {
            switch (note.Name)
            {
                case "REFRESH_CARD_LIST":
                    {
                        // Every named instance receives the same notifications, so only the one
                        // whose panel is active redraws.
                        if (View.gameObject.activeInHierarchy)
                        {
                            // The body must be the int lock id from the load request, or the cast
                            // throws. A stale id skips the redraw.
                            int lockid = (int)note.Body;
                            if (!LockManager.Instance.CheckNextLoadCardListValid(lockid))
                            {
                                Debug.Log("=====LockManager.Instance.CheckNextLoadCardListValid not valid");
                                break;
                            }
                            CardListProxy cardListProxy = (CardListProxy)Facade.RetrieveProxy(CardListProxy.NAME);
                            CardListRefresh(cardListProxy.Items);
                        }
                    }
                    break;
                // Slide left loads the next page and slide right the previous page, each with a
                // new lock id, and the gesture is reported.
                case "INPUT_SLIDE_LEFT":
                    {
                        if (View.gameObject.activeInHierarchy)
                        {
                            ApplicationFacade.Instance.SendNotification("LOAD_CARD_NEXT_PAGE", LockManager.Instance.GenNextLoadCardListLockId());
                            GalnetixReportManager.ReportBeltetecGazeHome("slideleft");
                            
                        }
                        break;
                    }

                case "INPUT_SLIDE_RIGHT":
                    {
                        if (View.gameObject.activeInHierarchy)
                        {
                            ApplicationFacade.Instance.SendNotification("LOAD_CARD_PREVIOUS_PAGE", LockManager.Instance.GenNextLoadCardListLockId());
                            GalnetixReportManager.ReportBeltetecGazeHome("slideright");
                        }
                        break;
                    }
                default:                    
                    Debug.LogError("CardListMediator.HandleNotification no case " + note.Name);
                    break;
            }
        }
    }
}
