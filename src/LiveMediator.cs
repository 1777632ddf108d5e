/*
 * Drives the live card panel as a PureMVC mediator. Paging goes straight to LiveProxy, without
 * notifications or lock ids. A REFRESH_LIVECARD_LIST note redraws the list from LiveProxy and then
 * calls OfferLiveHouse. On page 1, OfferLiveHouse requests the live category's first card page.
 * REFRESH_CARD_LIST then shows or hides a one-card live-house list held by the CardListMediator
 * registered as NAME_LIVE. A card click records the item as PagePlayVideo.entryContentItemVO, then
 * opens a series, an album, a live preview, a tidbits playback or a live stream.
 */
using System.Collections.Generic;
using System.Linq;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using WelriRex;
using GalnetixNotes = GalnetixNote;
using TencentDataNotes = GalnetixNote;

public class LiveMediator : Mediator
{
    public const string NAME_HOME = "LiveMediator_HOME";

    public const string NAME_SUBLIST = "LiveMediator_SUBLIST";

    private WelriRex.LiveProxy _liveProxy;

    /// <summary>
    /// The proxy is fetched from the facade on first use and cached. If the lookup or the as-cast
    /// gives null, it is looked up again on the next access.
    /// </summary>
    private LiveProxy liveProxy
    {
        get
        {
            if (_liveProxy == null)
            {
                _liveProxy = Facade.RetrieveProxy(WelriRex.LiveProxy.NAME) as WelriRex.LiveProxy;
            }
            return _liveProxy;
        }
    }

    private LivePanel _LivePanel;

    public bool FirstUpdateComplete = false;

    public LiveMediator(LivePanel ViewComponent, string name) : base(name, ViewComponent)
    {
        // The panel is hidden before its card, previous and next events are subscribed.
        _LivePanel = ViewComponent;
        View.Hide();
        View.OnCardClick += CardItem_OnClick;
        View.OnPrevious += CardPanel_OnPrevious;
        View.OnNext += CardPanel_OnNext;
    }

    public override void OnRegister()
    {
        base.OnRegister(); 
    }

    private LivePanel View
    {
        get { return _LivePanel; }
    }

    private void CardPanel_OnPrevious()
    {
        // Unlike the giant-screen panel, paging here calls LiveProxy directly, with no
        // notification and no lock id.
        liveProxy.LoadPreviousPage();
    }
    private void CardPanel_OnNext()
    {
        liveProxy.LoadNextPage();
    }

    public void ShowCardListPanel(bool firstUpdateComplete = true)
    {
        if (!firstUpdateComplete)
        {
            GiantScreenProxy retrievedProxy = (GiantScreenProxy) Facade.RetrieveProxy(GiantScreenProxy.NAME);
            if ((retrievedProxy.Items != null) && (retrievedProxy.Items.Count > 0))
            {
            }
        }
    }

    /// <summary>
    /// The page number and total come from LiveProxy rather than the active category. A non-empty
    /// list hides EmpityPanel, and an empty list leaves it unchanged.
    /// </summary>
    public void CardListRefresh(IList<ContentItemVO> items)
    {
        View.LoadCardList(items);

        View.ShowPageCount(liveProxy.CurrentPage,liveProxy.CurrentPageTotalNum());

        this.FirstUpdateComplete = true;

        if (items.Count > 0)
        {
            EmpityPanel.Instance.Hide();
        }
    }

    /// <summary>
    /// HandleNotification logs an error for any name outside these four.
    /// </summary>
    public override IEnumerable<string> ListNotificationInterests
    {
        get
        {
            return new List<string>
            {
                TencentDataNotes.REFRESH_LIVECARD_LIST,
                GalnetixNotes.INPUT_SLIDE_LEFT,
                GalnetixNotes.INPUT_SLIDE_RIGHT,
                GalnetixNotes.REFRESH_CARD_LIST,
            };
        }
    }

    public override void HandleNotification(INotification note)
    {
        switch (note.Name)
        {
            case TencentDataNotes.REFRESH_LIVECARD_LIST:
                if (View.gameObject.activeInHierarchy)
                {
                    // ShowPlayTypePanel receives the count of LiveContents before the list is
                    // redrawn. OfferLiveHouse runs last, so the live-house card is hidden and, on
                    // page 1, requested again after every refresh.
                    View.ShowPlayTypePanel(liveProxy.LiveContents.Count);
                    CardListRefresh(liveProxy.Items);
                    OfferLiveHouse();
                }
                break;
            case GalnetixNotes.REFRESH_CARD_LIST:
                // Of the card panel's live list, its live-house card alone is shown beside the shows;
                // while it shows, the panel's own paging (pages without one) keeps that card.
                CardListPanel cards = (CardListPanel)LiveHouseCard.ViewComponent;
                // The live-house item comes first from CardListProxy's items. Only if none is
                // marked isLiveHouse, and the card panel's game object is active itself, is the
                // card it already holds reused. Otherwise the item is null. For example, with no
                // marked item in the proxy and the panel showing a card, that card's data is
                // redrawn again.
                ContentItemVO liveHouse = ((CardListProxy)Facade.RetrieveProxy(CardListProxy.NAME)).Items.FirstOrDefault(i => i.isLiveHouse)
                    ?? (cards.gameObject.activeSelf ? cards.liveHouesCard.cardData : null);
                // The one-card list is shown only while this panel is active, a live-house item
                // exists and LiveProxy is on page 1. On page 2, or with no item, the card is
                // hidden. While this panel is inactive nothing changes.
                if (View.gameObject.activeInHierarchy && liveHouse != null && liveProxy.CurrentPage == 1)
                {
                    LiveHouseCard.ShowCardListPanel();
                    LiveHouseCard.CardListRefresh(new List<ContentItemVO> { liveHouse });
                }
                else if (View.gameObject.activeInHierarchy)
                {
                    LiveHouseCard.HideCardListPanel();
                }
                break;
            case GalnetixNotes.INPUT_SLIDE_LEFT:
                if (View.gameObject.activeInHierarchy)
                {
                    // Slide left loads the next live page and slide right the previous one,
                    // mirroring the buttons.
                    liveProxy.LoadNextPage();
                    GalnetixReportManager.ReportBeltetecGazeHome("slideleft");
                }
                break;
            case GalnetixNotes.INPUT_SLIDE_RIGHT:
                if (View.gameObject.activeInHierarchy)
                {
                    liveProxy.LoadPreviousPage();
                    GalnetixReportManager.ReportBeltetecGazeHome("slideright");
                }
                break;
            default:
                Debug.LogError("CardListMediator.HandleNotification no case " + note.Name);
                break;
        }
    }

    private void CardItem_OnClick(ContentItemVO cardItem)
    {
        SingletonMono<VRBlock>.Instance.blockInput(3f);

        // The item is stored as entryContentItemVO before branching, which is the item
        // LiveDetailsMediator reads on SHOW_CONTROL_PLAY. A null card logs and returns after input
        // has already been blocked.
        if (cardItem != null)
        {
            PagePlayVideo.entryContentItemVO = cardItem;
        }
        else
        {
            Debug.LogError("cardItem is null");
            return;
        }

        WelriRexIntent intent = new WelriRexIntent();

        if (cardItem.isSeries)
        {
            GalnetixDataManager.currentAlbum = new CurrentCategoryInfo(cardItem);
            GalnetixDataManager.SetUseAlbumCategory();
            // The series path matches the giant-screen one: the CMS load uses arguments 1 and 1,
            // the first item plays in a fade, and an empty result or an error shows the data-fail
            // toast.
            SingletonMono<CgiManager>.Instance.LoadVideoDataByCMS(GalnetixDataManager.currentActiveCategory.data.CategoryId,
                delegate (ResultContents result)
                {
                    if (result.contents != null && result.contents.Count > 0)
                    {
                        GalnetixScreenFadeOut.FadeBlack2Black(delegate
                        {
                            intent.PutData("data", result.contents[0]);
                            PagePlayVideo.entryVideoId = result.contents[0].videoID;
                            WelriRexPage.ShowPage<PagePlayVideo>(intent);
                            SendNotification(TencentDataNotes.REPORT_VODVV);
                        });
                    }
                    else
                    {
                        GalnetixToast.ShowDataFail();
                    }
                }, delegate (string errorMsg)
                {
                    GalnetixToast.ShowDataFail();
                }, 1, 1);
        }
        else if (cardItem.isAlbum)
        {
            // For an album, the card is passed to PageSubCardList and reported with the cinema
            // category name and "videocollection".
            intent.PutData("data", cardItem);
            GalnetixDataManager.currentAlbum = new CurrentCategoryInfo(cardItem);
            GalnetixDataManager.SetUseAlbumCategory();
            GalnetixReportManager.ReportkoovrAlbumClick(GalnetixDataManager.currentCinemaCategory.data.name);
            GalnetixReportManager.ReportBeltetecGazeHome("videocollection");

            WelriRexPage.ShowPage<PageSubCardList>(intent);
        }
        else if (cardItem.isLive)
        {
            if (cardItem.liveStatus == ContentItemVO.LIVE_NOT_READY)
            {
                //预告
                intent.PutData("data", cardItem);
                // A live item that is not ready yet opens PageLivePreview inside the black fade,
                // with the card as its data.
                GalnetixScreenFadeOut.FadeBlack2Black((() => WelriRexPage.ShowPage<PageLivePreview>(intent)));
            }
            else if (cardItem.liveStatus == ContentItemVO.LIVE_PLAYBACK)
            {
                //根据回看，去重现的拉他老端有一个接口能通过提供的tidbits值，在拉一次剪辑视频，然后播放
                var tidbitsParam = cardItem.tidbits;
                // The tidbits load uses arguments 1 and 1. On success, the fade always opens the
                // player, with the first result if there is one and with the card itself
                // otherwise.
                SingletonMono<CgiManager>.Instance.LoadTidbitsSeriesByPage(tidbitsParam, delegate (ResultContents result)
                {
                    GalnetixScreenFadeOut.FadeBlack2Black(delegate
                    {
                        if (result != null && result.contents != null && result.contents.Count > 0)
                        {
                            // The first result is flagged isTidbitsOfClient before it goes to the
                            // player.
                            result.contents[0].data.isTidbitsOfClient = true;
                            intent.PutData("data", result.contents[0]);
                            PagePlayVideo.entryVideoId = result.contents[0].videoID;

                        }
                        else
                        {
                            intent.PutData("data", cardItem);
                            PagePlayVideo.entryVideoId = cardItem.videoID;
                        }
                        WelriRexPage.ShowPage<PagePlayVideo>(intent);
                        SendNotification(TencentDataNotes.REPORT_VODVV);
                    });
                }, delegate (string errorMsg)
                {
                    // On a load error, the card plays directly, with no fade.
                    intent.PutData("data", cardItem);
                    PagePlayVideo.entryVideoId = cardItem.videoID;
                    WelriRexPage.ShowPage<PagePlayVideo>(intent);
                    SendNotification(TencentDataNotes.REPORT_VODVV);
                }, 1, 1);
            }
            else
            {
                //直播
                intent.PutData("data", cardItem);
                // A live item in any other status plays the card inside the fade and reports
                // "play" as well as REPORT_VODVV.
                GalnetixScreenFadeOut.FadeBlack2Black(delegate
                {
                    WelriRexPage.ShowPage<PagePlayVideo>(intent);
                    PagePlayVideo.entryVideoId = cardItem.videoID;
                    GalnetixReportManager.ReportBeltetecGazeHome("play");
                    SendNotification(TencentDataNotes.REPORT_VODVV);
                });
            }
        }
        else
        {

        }
    }

    private CardListMediator LiveHouseCard
    {
        // Unlike liveProxy, this mediator is looked up from the facade and cast on every access,
        // with no caching.
        get { return (CardListMediator)Facade.RetrieveMediator(CardListMediator.NAME_LIVE); }
    }

    /// <summary>
    /// The first page offers the newest live house: the card panel's first live page asks for it
    /// (REFRESH_CARD_LIST above shows its card).
    /// </summary>
    public void OfferLiveHouse()
    {
        // The card is hidden first, so on any page other than 1 it stays hidden. On page 1,
        // LOAD_CARD_LIST is sent for page 1 of the current live category with a fresh lock id.
        LiveHouseCard.HideCardListPanel();
        if (liveProxy.CurrentPage == 1)
        {
            SendNotification(GalnetixNotes.LOAD_CARD_LIST, new CategoryListProxy.CategoryInfo(GalnetixDataManager.currentLiveCategory.data.CategoryId, 1, LockManager.Instance.GenNextLoadCardListLockId()));
        }
    }

    public LiveProxy GetLiveProxyy()
    {
        return liveProxy;
    }

    public void ShowView()
    {
        View.Show();
    }

    public void HideView()
    {
        View.Hide();
    }

}
