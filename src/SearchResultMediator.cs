/*
 * Drives a search-result card panel. It hides the panel when constructed and turns the panel's
 * card, previous, next and back events into notifications, reports or a callback. It fills the
 * panel when search or recommendation replies arrive as notifications. Page commands always travel
 * as notifications, even when raised locally, so HandleNotification is the only place that calls
 * the proxy's LoadPreviousPage or LoadNextPage with the current page number, total and last search
 * title. CurrentPageNum, TotalVideoCount and SearchResultStr are the state shared between reply
 * handling and paging. Card clicks choose a target page from the item's album, series, paid and
 * live fields, and most paths open it after a screen fade.
 */
using System;
using System.Net.Cache;
using System.Net.Security;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using VRStandardAssets.Utils;
using WelriRex;
using AppFacade = GalnetixNote;

public class SearchResultMediator : Mediator
{
    /// <summary>
    /// Last reply bodies taken from the SEARCH_RESULT_BACK and SEARCH_RECOMAND_BACK notifications.
    /// </summary>
    private ResultContents resultContents;
    private ResultRecomand resultRecomand;

    public const string NAME_HOME = "SearchResultMediator";

    private SearchResultProxy _searchResultProxy;
    private SearchResultPanel _SearchResultPanel;

    /// <summary>
    /// Page state passed to the proxy on every page request. It is set from search replies and
    /// forced to 1 and 10 when a recommendation reply arrives.
    /// </summary>
    public int CurrentPageNum = 1;
    public int TotalVideoCount = 1;

    /// <summary>
    /// Search title taken from SEARCH_RESULT_TITLE. Paging requests reuse it, so a page request
    /// made before any title arrives passes null.
    /// </summary>
    private string SearchResultStr;

    /// <summary>
    /// Invoked when the panel raises OnBack. If it is left unset, back does nothing here.
    /// </summary>
    public System.Action OnPageBack;

    /// <summary>
    /// The panel starts hidden, and ShowView must be called to display it. Panel event handlers are
    /// attached here once and are not detached anywhere in this class.
    /// </summary>
    public SearchResultMediator(SearchResultPanel ViewComponent , String name)
        : base(name, ViewComponent)
    {
        _SearchResultPanel = ViewComponent;

        View.Hide();

        View.OnCardClick += CardItem_OnClick;
        View.OnPrevious += CardPanel_OnPrevious;
        View.OnNext += CardPanel_OnNext;
        ViewComponent.OnBack += CardPanel_OnReturn;
    }

    /// <summary>
    /// Looks up the proxy by the name "SearchResultProxy" on first access and caches it. If the
    /// lookup or the cast yields null, the field stays null and the lookup is tried again on the
    /// next access.
    /// </summary>
    private SearchResultProxy searchResultProxy
    {
        get
        {
            if (_searchResultProxy == null)
            {
                _searchResultProxy = Facade.RetrieveProxy("SearchResultProxy") as SearchResultProxy;
            }

            return _searchResultProxy;
        }
    }

    private SearchResultPanel View
    {
        get { return _SearchResultPanel; }
    }

    void CardPanel_OnReturn()
    {
        if (this.OnPageBack != null)
        {
            this.OnPageBack();
        }
    }

    public override void OnRegister()
    {
        base.OnRegister();


    }

    /// <summary>
    /// Paging is sent as a notification rather than calling the proxy directly, so button presses
    /// and slide gestures both end in the same HandleNotification branch.
    /// </summary>
    void CardPanel_OnPrevious()
    {
        SendNotification(AppFacade.LOAD_CARD_SEARCHRESULT_PREVIOUS_PAGE);

        GalnetixReportManager.ReportBeltetecPianku("previous");
    }

    void CardPanel_OnNext()
    {
        SendNotification(AppFacade.LOAD_CARD_SEARCHRESULT_NEXT_PAGE);

        GalnetixReportManager.ReportBeltetecPianku("next");
    }

    /// <summary>
    /// Cards and the page counter are always redrawn. For an empty list, the empty panel is
    /// switched to mode 1 or 2 only when the top page is history or local video. On any other page
    /// it is left as it was.
    /// </summary>
    public void CardListRefresh(IList<ContentItemVO> items)
    {
        View.LoadCardList(items);
        View.ShowPageCount(CurrentPageNum, TotalVideoCount);

        if (items.Count > 0)
        {
            EmpityPanel.Instance.Hide();
        }
        else
        {
            if (WelriRex.WelriRexPage.IsTopPage<PageHistoryVideo>())
            {
                EmpityPanel.Instance.SwitchHistoryLocalEmpity(1);
            }
            else if (WelriRex.WelriRexPage.IsTopPage<PageLocalVideo>())
            {
                EmpityPanel.Instance.SwitchHistoryLocalEmpity(2);
            }
        }
    }

    /// <summary>
    /// HandleNotification receives only these names. Its default branch logs any other name.
    /// </summary>
    public override IEnumerable<string> ListNotificationInterests
    {
        get
        {
            return new List<string>()
            {
                AppFacade.SEARCH_RESULT_BACK , 
                AppFacade.SEARCH_RECOMAND_BACK,
                AppFacade.SEARCH_RESULT_TITLE,
                AppFacade.INPUT_SLIDE_LEFT,
                AppFacade.INPUT_SLIDE_RIGHT ,
                AppFacade.LOAD_CARD_SEARCHRESULT_PREVIOUS_PAGE ,
                AppFacade.LOAD_CARD_SEARCHRESULT_NEXT_PAGE
            };
        }
    }

    public override void HandleNotification(INotification note)
    {
        switch (note.Name)
        {
            // Ignored while the panel is inactive in the hierarchy, so a reply arriving after the
            // panel is hidden changes no page state.
            case AppFacade.SEARCH_RESULT_BACK:
                {
                    if (View.gameObject.activeInHierarchy)
                    {
                        View.SetSearchNoResultText("为您搜索到以下结果");
                        this.resultContents = note.Body as ResultContents;
                        // Page number and total come from the server reply; a null contents list
                        // leaves the old cards and their counters.
                        if (this.resultContents.contents != null)
                        {
                            CurrentPageNum = this.resultContents.pn;
                            TotalVideoCount = this.resultContents.total;
                            CardListRefresh(this.resultContents.contents);
                        }
                    }
                    break;
                }
            // A recommendation reply resets the page state to 1 and 10 whatever its body holds,
            // and it shows the no-result element. These counters change even when the recommended
            // list is null.
            case AppFacade.SEARCH_RECOMAND_BACK:
                {
                    if (View.gameObject.activeInHierarchy)
                    {
                        View.SetSearchNoResultText("暂无搜索结果，为你推荐以下视频");
                        View.SetSearchNoResultObjDisplay(true);
                        this.resultRecomand = note.Body as ResultRecomand;
                        CurrentPageNum = 1;
                        TotalVideoCount = 10;
                        if (this.resultRecomand.recommended != null)
                        {
                            CardListRefresh(this.resultRecomand.recommended);
                        }
                    }
                    break;
                }
            // Applied whether or not the panel is active. The title is stored both here and on the
            // proxy's static Instance.
            case AppFacade.SEARCH_RESULT_TITLE:
                {
                    SearchResultStr = note.Body as string;
                    SearchResultProxy.Instance.SearchResultTitle = SearchResultStr;
                    View.SetSearchResultTitle(SearchResultStr);
                    break;
                }
            
            // Paging runs even when the panel is inactive. For example, on page 2 with a total of
            // 35, LoadPreviousPage receives (2, 35, title), and the proxy decides which page that
            // loads.
            case AppFacade.LOAD_CARD_SEARCHRESULT_PREVIOUS_PAGE:
                {
                    searchResultProxy.LoadPreviousPage(CurrentPageNum , TotalVideoCount , SearchResultStr);
                    
                    break;
                }
            case AppFacade.LOAD_CARD_SEARCHRESULT_NEXT_PAGE:
                {
                    
                    searchResultProxy.LoadNextPage(CurrentPageNum , TotalVideoCount , SearchResultStr);
                    break;
                }
            // A left slide maps to the next page and a right slide to the previous page. Each
            // works only while the panel is active.
            case AppFacade.INPUT_SLIDE_LEFT:
                {
                    if (View.gameObject.activeInHierarchy)
                    {
                        SendNotification(AppFacade.LOAD_CARD_SEARCHRESULT_NEXT_PAGE);
                        GalnetixReportManager.ReportBeltetecGazeHome("slideleft");
                    }
                    break;
                }
            case AppFacade.INPUT_SLIDE_RIGHT:
                {
                    if (View.gameObject.activeInHierarchy)
                    {
                        SendNotification(AppFacade.LOAD_CARD_SEARCHRESULT_PREVIOUS_PAGE);
                        GalnetixReportManager.ReportBeltetecGazeHome("slideright");
                    }
                    break;
                }
            default:
                {
                    Debug.LogError("CardListMediator.HandleNotification no case " + note.Name);
                    break;
                }
        }
    }

    /// <summary>
    /// Input is blocked for 3 seconds before any branching. The search category and a view report
    /// with the search label are recorded for every clicked item, whichever branch follows.
    /// </summary>
    private void CardItem_OnClick(ContentItemVO cardItem)
    {
        SingletonMono<VRBlock>.Instance.blockInput(3.0f);

        GalnetixDataManager.SetSearchResultCategory();

        SendNotification(AppFacade.REPORT_VODVV , "搜索");

        GalnetixDataManager.currentSearchResultCategory = new WelriRex.CurrentCategoryInfo(cardItem);

        WelriRex.WelriRexIntent intent = new WelriRex.WelriRexIntent();

        // The order of checks decides the target. Album is tested before series, and both are
        // tested before the paid and live checks, so an item flagged as both album and live opens
        // the sub card list.
        if (cardItem.isAlbum)
        {
            GalnetixDataManager.currentAlbum = new CurrentCategoryInfo(cardItem);
            GalnetixDataManager.SetUseAlbumCategory();
            GalnetixReportManager.ReportkoovrAlbumClick(cardItem.data.name);
            GalnetixReportManager.ReportBeltetecGazeHome("videocollection");
            intent.PutData("data", cardItem);
            WelriRex.WelriRexPage.ShowPage<PageSubCardList>(intent);
        }
        else if (cardItem.isSeries)
        {
            GalnetixDataManager.currentAlbum = new CurrentCategoryInfo(cardItem);
            GalnetixDataManager.SetUseAlbumCategory();
            // Series items load their content by category id and play the first entry after a
            // fade. An empty reply or an error shows the data-fail toast instead.
            SingletonMono<CgiManager>.Instance.LoadVideoDataByCMS(cardItem.CategoryId,
                result =>
                {
                    if (result.contents != null && result.contents.Count > 0 )
                    {
                        GalnetixScreenFadeOut.FadeBlack2Black(() =>
                        {
                            intent.PutData("data", result.contents[0]);
                            PagePlayVideo.entryVideoId = result.contents[0].videoID;
                            WelriRex.WelriRexPage.ShowPage<PagePlayVideo>(intent);
                            SendNotification(AppFacade.REPORT_VODVV);
                        });
                    }
                    else
                    {
                        GalnetixToast.ShowDataFail();
                    }
                },
                errorMsg =>
                {
                    GalnetixToast.ShowDataFail();
                }, 1, 1);
        }
        else
        {
            // A paid item for a VIP user whose try type is exactly "cannot" shows only a toast.
            // Paid items that fail any of these conditions fall through to the live and plain-play
            // branches.
            if (cardItem.data.paid == 1 &&
                GalnetixUserManager.Instance.isVIP &&
                !string.IsNullOrEmpty(cardItem.data.GetOrSetTryType) && cardItem.data.GetOrSetTryType.Equals("cannot"))
            {
                GalnetixToast.Show("该视频不支持试看", 2.0f);
            }
            else if (cardItem.isLive)
            {
                // Set for every live item before the status check, including the unknown-status
                // case, which only logs.
                PagePlayVideo.entryContentItemVO = cardItem;
                if (cardItem.liveStatus == ContentItemVO.LIVE_NOT_READY)
                {
                    //预约
                    intent.PutData("data", cardItem);
                    GalnetixScreenFadeOut.FadeBlack2Black(() =>
                    {
                        WelriRex.WelriRexPage.ShowPage<PageLivePreview>(intent);
                    });
                }
                else if (cardItem.liveStatus == ContentItemVO.LIVE_PLAYBACK)
                {
                    // Playback tries the tidbits series first. On a reply with content, the first
                    // entry is played and marked isTidbitsOfClient; otherwise the card itself is
                    // played. On error, the card is played without a fade.
                    SingletonMono<CgiManager>.Instance.LoadTidbitsSeriesByPage(cardItem.tidbits, result =>
                    {
                        GalnetixScreenFadeOut.FadeBlack2Black(() =>
                        {
                            if (result != null && result.contents != null && result.contents.Count > 0)
                            {
                                result.contents[0].data.isTidbitsOfClient = true;
                                intent.PutData("data", result.contents[0]);
                                PagePlayVideo.entryVideoId = result.contents[0].videoID;
                            }
                            else
                            {
                                intent.PutData("data", cardItem);
                                PagePlayVideo.entryVideoId = cardItem.videoID;
                            }

                            WelriRex.WelriRexPage.ShowPage<PagePlayVideo>(intent);
                            SendNotification(AppFacade.REPORT_VODVV);
                        });
                    }, errorMsg =>
                    {
                        intent.PutData("data", cardItem);
                        PagePlayVideo.entryVideoId = cardItem.videoID;

                        WelriRex.WelriRexPage.ShowPage<PagePlayVideo>(intent);
                        SendNotification(AppFacade.REPORT_VODVV);
                    }, 1, 1);
                }
                else if (cardItem.liveStatus == ContentItemVO.LIVE_PLAYING)
                {
                    // The page change, the play report and the view notification all happen only
                    // after the fade completes, inside its callback.
                    intent.PutData("data", cardItem);
                    GalnetixScreenFadeOut.FadeBlack2Black(() =>
                    {
                        WelriRex.WelriRexPage.ShowPage<PagePlayVideo>(intent);
                        PagePlayVideo.entryVideoId = cardItem.videoID;
                        GalnetixReportManager.ReportBeltetecGazeHome("play");
                        SendNotification(AppFacade.REPORT_VODVV);
                    });
                }
                else
                {
                    Debug.LogError("CardItem is live but no liveStatus");
                }
            }
            else
            {
                intent.PutData("data", cardItem);
                GalnetixScreenFadeOut.FadeBlack2Black(() =>
                {
                    WelriRex.WelriRexPage.ShowPage<PagePlayVideo>(intent);
                    PagePlayVideo.entryVideoId = cardItem.videoID;
                    GalnetixReportManager.ReportBeltetecGazeHome("play");
                    SendNotification(AppFacade.REPORT_VODVV);
                });
            }
        }
    }

    /// <summary>
    /// Thin wrappers over the panel, so other code can clear, show or hide it without reaching the
    /// view.
    /// </summary>
    public void ExitClearCard()
    {
        View.ExitClearCard();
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
