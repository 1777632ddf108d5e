/*
 * Drives the watch-history card list panel. Page buttons and slide gestures send previous or next
 * page notifications, each carrying a fresh lock id from LockManager. A REFRESH_HISTORY_CARD_LIST
 * notification whose body is that id redraws the cards through CardListRefresh, but only while the
 * panel is visible and the id is still valid. Page numbers for the counter are read from
 * GalnetixDataManager.currentActiveCategory, not from this class. A card click blocks input,
 * builds a WelriRexIntent and, depending on the kind of content, loads episode data and fades into
 * the play page, the live preview or the sub card list.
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
using AppFacade = GalnetixNote;

namespace WelriRex
{
    /// <summary>
    /// Mediator for the watch history card list: paging, refresh on proxy data and opening a
    /// history entry at its saved position.
    /// </summary>
    public class SubHistoryListMediator : Mediator
    {
        public new const string NAME = "SubHistoryListMediator";

        private VRInput.SLIDESTATE LastSlidState;

        private SubHistoryListProxy menuProxy;
        /// <summary>
        /// Passed to the play page as "playFrom"; stays null unless the owner sets it.
        /// </summary>
        public String playFrom = null;

        /// <summary>
        /// Set once any card list has been drawn.
        /// </summary>
        public bool FirstUpdateComplete;

        /// <summary>
        /// The view is reached through ViewComponent, which the base constructor sets, so a null
        /// panel throws here when the handlers are attached. The handlers are attached once for the
        /// life of the mediator.
        /// </summary>
        public SubHistoryListMediator(SubHistoryListPanel ViewComponent , String name) 
            : base(name , ViewComponent)
        {
            View.OnCardClick += CardItem_OnClick;
            View.OnPrevious += CardPanel_OnPrevious;
            View.OnNext += CardPanel_OnNext;
        }

        private SubHistoryListPanel View
        {
            get { return (SubHistoryListPanel)ViewComponent; }
        }

        void CardPanel_OnPrevious()
        {
            GalnetixUtReportManager.OnButtonClick("Page_Local", "Click_local_previous");

            // Each page request carries a new lock id; only the reply whose id is still valid is
            // drawn, so a stale reply after quick paging is dropped.
            SendNotification(AppFacade.LOAD_HISTORY_PREVIOUS_PAGE, LockManager.Instance.GenNextLoadCardListLockId());
        }

        /// <summary>
        /// Mirrors the previous-page handler. Every press asks LockManager for a new id, and only a
        /// reply that passes CheckNextLoadCardListValid with that id is drawn.
        /// </summary>
        void CardPanel_OnNext()
        {
            GalnetixUtReportManager.OnButtonClick("Page_Local", "Click_local_next");

            SendNotification(AppFacade.LOAD_HISTORY_NEXT_PAGE, LockManager.Instance.GenNextLoadCardListLockId());
        }

        /// <summary>
        /// Opens a history entry. Series and movie library series resume at the saved episode,
        /// plain videos record their box as the current history item, and live and album cards
        /// follow the same branches as the search screen.
        /// </summary>
        private void CardItem_OnClick(ContentItemVO content)
        {
            // The block is set before any branch, so it also covers branches that only open a page
            // after a network reply arrives.
            SingletonMono<VRBlock>.Instance.blockInput(3.0f);

            SubHistoryListProxy proxy = (SubHistoryListProxy)Facade.RetrieveProxy("SubHistoryListProxy");
            WelriRexIntent intent = new WelriRexIntent();
            // playFrom goes into the intent before branching, so every page opened below receives
            // it, including the live preview and the sub card list.
            intent.PutData("playFrom", playFrom);

            // The history record is captured here so the nested callbacks can attach it to the
            // freshly loaded item, and the play page then gets the same record the clicked card
            // had.
            HistoryObject his = content.history;

            if (content.isSeries)
            {
                // This is set before the load starts, so it stays set even when the load fails and
                // only a toast is shown.
                GalnetixDataManager.currentHistoryContentVO = content;
                // The saved episode is used when above zero; otherwise the first episode is
                // requested.
                int seq = 1;
                // Example: history.seq 5 gives seq 5, a request for page 5 with size 1, and
                // item.data.seq "5". A null history or a seq of 0 gives seq 1.
                if (content.history != null && content.history.seq > 0)
                {
                    seq = content.history.seq;
                }
                
                // A series id that is not a number shows the data-fail toast, as a failed load does.
                int seriesId;
                if (!int.TryParse(content.data.id, out seriesId))
                {
                    GalnetixToast.ShowDataFail();
                    return;
                }
                // The episode number is passed as the page index with size 1, so the reply holds
                // just that episode.
                SingletonMono<CgiManager>.Instance.LoadVideoDataByCMS(seriesId,
                    detailResult =>
                    {
                        // A null or empty contents list is taken to mean the saved episode is
                        // missing. It leads to the episode-1 retry below rather than to a toast.
                        if (detailResult.contents != null && detailResult.contents.Count > 0)
                        {
                            GalnetixScreenFadeOut.FadeBlack2Black(() =>
                            {
                                ContentItemVO item = detailResult.contents[0];
                                // The requested episode number is written back as a string into
                                // the loaded item so the play page knows which episode it holds.
                                item.data.seq = seq.ToString();
                                item.history = his;
                                intent.PutData("data", item);
                                PagePlayVideo.entryVideoId = item.videoID; //entry video id
                                WelriRexPage.ShowPage<PagePlayVideo>(intent);
                                SendNotification(AppFacade.REPORT_VODVV);
                            });
                        }
                        else
                        {
                            // If the saved episode no longer exists, episode 1 is loaded instead,
                            // and only an empty second reply reports that the video is gone.
                            SingletonMono<CgiManager>.Instance.LoadVideoDataByCMS(seriesId,
                                detailResultOfSeqOne =>
                                {
                                    if (detailResultOfSeqOne.contents != null && detailResultOfSeqOne.contents.Count > 0)
                                    {
                                        GalnetixScreenFadeOut.FadeBlack2Black(() =>
                                        {
                                            ContentItemVO item = detailResultOfSeqOne.contents[0];
                                            // The fallback marks the item as episode 1 so playback
                                            // does not resume at the stale saved episode.
                                            item.data.seq = "1";
                                            item.history = his;
                                            intent.PutData("data", item);
                                            PagePlayVideo.entryVideoId = item.videoID; //entry video id
                                            WelriRexPage.ShowPage<PagePlayVideo>(intent);
                                            SendNotification(AppFacade.REPORT_VODVV);
                                        });
                                    }
                                    else
                                    {
                                        GalnetixToast.Show("该视频已不存在", 2f);
                                    }
                                },
                                errorMsg =>
                                {
                                    GalnetixToast.ShowDataFail();
                                }, 1, 1);
                        }
                    },
                    errorMsg =>
                    {
                        // A network error on the first request shows the toast at once and does
                        // not retry episode 1. Only an empty reply triggers the fallback.
                        GalnetixToast.ShowDataFail();
                    }, seq, 1);
            }
            else if (content.isVideo)
            {
                // A stand-alone item built from the history box stands for the current history
                // entry; a box type of 0 becomes type 4.
                ContentItemVO so = new ContentItemVO();
                // boxType and boxId are read from content.history, so a video card reaching this
                // branch is expected to carry a history record.
                so.type = content.history.boxType;
                if (so.type == 0)
                {
                    so.type = 4;
                }

                so.data = new ContentData();
                // The box id becomes the data id, so the current history entry names the box that
                // holds the video.
                so.data.id = content.history.boxId;

                GalnetixDataManager.currentHistoryContentVO = so;

                GalnetixScreenFadeOut.FadeBlack2Black(() =>
                {
                    // The clicked content itself, not the stand-alone box item, is what the play
                    // page receives.
                    intent.PutData("data", content);
                    PagePlayVideo.entryVideoId = content.videoID; //entry video id
                    WelriRexPage.ShowPage<PagePlayVideo>(intent);
                    SendNotification(AppFacade.REPORT_VODVV);
                });
            }
            else if (content.isMovieLibrarySeries)
            {
                // The same saved-episode rule as the series branch applies: seq is history.seq
                // when above zero, otherwise 1.
                GalnetixDataManager.currentHistoryContentVO = content;
                int seq = 1;
                if (content.history != null && content.history.seq > 0)
                {
                    seq = content.history.seq;
                }

                // The id is passed as a string, so there is no integer parse step here. The seq is
                // sent as the page index with size 1, as in the series branch.
                SingletonMono<CgiManager>.Instance.LoadVideoDataByMovieLibrary(content.data.id,
                detailResult =>
                {
                    if (detailResult.contents != null && detailResult.contents.Count > 0)
                    {
                        GalnetixScreenFadeOut.FadeBlack2Black(() =>
                        {
                            // Unlike the series branch, data.seq is not rewritten, so the item
                            // keeps whatever seq the reply holds.
                            ContentItemVO item = detailResult.contents[0];
                            item.history = his;
                            intent.PutData("data", item);
                            PagePlayVideo.entryVideoId = item.videoID; //entry video id
                            // Movie library items are also registered as the current play item of
                            // the movie library proxy.
                            MovieLibrarySelectProxy.Instance.CurrentPlayContentItemVO = item;
                            WelriRexPage.ShowPage<PagePlayVideo>(intent);
                            SendNotification(AppFacade.REPORT_VODVV);
                        });
                    }
                    else
                    {
                        // The fallback requests page 1 with size 1. A network error here shows the
                        // data-fail toast, and an empty reply shows the missing-video toast.
                        SingletonMono<CgiManager>.Instance.LoadVideoDataByMovieLibrary(content.data.id,
                            detailResultOfSeqOne =>
                            {
                                if (detailResultOfSeqOne.contents != null && detailResultOfSeqOne.contents.Count > 0)
                                {
                                    GalnetixScreenFadeOut.FadeBlack2Black(() =>
                                    {
                                        ContentItemVO item = detailResultOfSeqOne.contents[0];
                                        item.history = his;
                                        intent.PutData("data", item);
                                        PagePlayVideo.entryVideoId = item.videoID; //entry video id
                                        MovieLibrarySelectProxy.Instance.CurrentPlayContentItemVO = item;
                                        WelriRexPage.ShowPage<PagePlayVideo>(intent);
                                        SendNotification(AppFacade.REPORT_VODVV);
                                    });
                                }
                                else
                                {
                                    GalnetixToast.Show("该视频已不存在", 2f);
                                }
                            },
                            errorMsg =>
                            {
                                GalnetixToast.ShowDataFail();
                            }, 1, 1);
                    }
                },
                errorMsg =>
                {
                    GalnetixToast.ShowDataFail();
                }, seq, 1);
            }
            else if (content.isLive)
            {
                // Both values are set before the status check, so they hold for every live status,
                // including the preview page.
                GalnetixDataManager.currentHistoryContentVO = content;
                PagePlayVideo.entryContentItemVO = content;

                if (content.liveStatus == ContentItemVO.LIVE_NOT_READY)
                {
                    //预约
                    intent.PutData("data", content);
                    GalnetixScreenFadeOut.FadeBlack2Black(() =>
                    {
                        WelriRex.WelriRexPage.ShowPage<PageLivePreview>(intent);
                    });
                }
                else if (content.liveStatus == ContentItemVO.LIVE_PLAYBACK)
                {
                    // Only the first clip of the tidbits list is requested, as page 1 with size 1.
                    SingletonMono<CgiManager>.Instance.LoadTidbitsSeriesByPage(content.tidbits, result =>
                    {
                        GalnetixScreenFadeOut.FadeBlack2Black(() =>
                        {
                            // When a clip exists it is flagged isTidbitsOfClient and played in
                            // place of the live card. A null result or an empty list falls back to
                            // the live card.
                            if (result != null && result.contents != null && result.contents.Count > 0)
                            {
                                result.contents[0].data.isTidbitsOfClient = true;
                                intent.PutData("data", result.contents[0]);
                                PagePlayVideo.entryVideoId = result.contents[0].videoID;
                            }
                            else
                            {
                                intent.PutData("data", content);
                                PagePlayVideo.entryVideoId = content.videoID;
                            }

                            WelriRex.WelriRexPage.ShowPage<PagePlayVideo>(intent);
                            SendNotification(AppFacade.REPORT_VODVV);
                        });
                    }, errorMsg =>
                    {
                        // On a load error the play page is opened for the live card directly,
                        // without the fade used on success.
                        intent.PutData("data", content);
                        PagePlayVideo.entryVideoId = content.videoID;

                        WelriRex.WelriRexPage.ShowPage<PagePlayVideo>(intent);
                        SendNotification(AppFacade.REPORT_VODVV);
                    }, 1, 1);
                }
                else
                {
                    // Every other live status, including LIVE_PLAYING and any unrecognised value,
                    // plays the live card directly.
                    intent.PutData("data", content);
                    GalnetixScreenFadeOut.FadeBlack2Black(() =>
                    {
                        WelriRex.WelriRexPage.ShowPage<PagePlayVideo>(intent);
                        PagePlayVideo.entryVideoId = content.videoID;
                        GalnetixReportManager.ReportBeltetecGazeHome("play");
                        SendNotification(AppFacade.REPORT_VODVV);
                    });
                }
            }
            else if (content.isAlbum)
            {
                // Albums open the sub card list straight away, with no fade and no network
                // request.
                GalnetixDataManager.currentAlbum = new CurrentCategoryInfo(content);
                GalnetixDataManager.SetUseAlbumCategory();
                GalnetixReportManager.ReportkoovrAlbumClick(GalnetixDataManager.currentPano360Category.data.name);
                intent.PutData("data", content);
                WelriRex.WelriRexPage.ShowPage<PageSubCardList>(intent);
            }
            else
            {
                // Content that is none of series, video, movie library series, live or album is
                // played directly after a fade.
                intent.PutData("data", content);
                GalnetixScreenFadeOut.FadeBlack2Black(() =>
                {
                    PagePlayVideo.entryVideoId = content.videoID; //entry video id
                    WelriRex.WelriRexPage.ShowPage<PagePlayVideo>(intent);
                    SendNotification(AppFacade.REPORT_VODVV);
                });
            }
        }

        /// <summary>
        /// When called with false, cards already held by the proxy are drawn before showing, so a
        /// reopened screen is not blank until the next refresh.
        /// </summary>
        public void ShowCardListPanel(bool firstUpdateComplete = true)
        {
            // With the default of true nothing is redrawn and the panel only becomes visible.
            // Passing false redraws from proxy.Items first, when there are any.
            if (!firstUpdateComplete)
            {
                SubHistoryListProxy proxy = (SubHistoryListProxy)Facade.RetrieveProxy("SubHistoryListProxy");
                // A null or empty item list skips the redraw, leaving whatever cards the panel
                // already holds.
                if (proxy.Items != null && proxy.Items.Count > 0)
                {
                    CardListRefresh(proxy.Items);
                }
            }
            View.ShowView();
        }

        public void CardListRefresh(IList<ContentItemVO> items)
        {
            // Total pages must be set before the cards are loaded.
            View.SetTotalPage(GalnetixDataManager.currentActiveCategory.TotalHistoryOrLocalPageCount);
            View.LoadCardList(items);
            // Example: CurrentHistoryOrLocalPageNum 2 and TotalHistoryOrLocalPageCount 5 are
            // passed as the page counter values 2 and 5.
            View.ShowPageCount(GalnetixDataManager.currentActiveCategory.CurrentHistoryOrLocalPageNum,
                GalnetixDataManager.currentActiveCategory.TotalHistoryOrLocalPageCount);
            // The flag is set even for an empty list, because it tracks that a draw happened, not
            // that cards exist.
            FirstUpdateComplete = true;

            if (items.Count > 0)
            {
                EmpityPanel.Instance.Hide();
            }
            else
            {

                // Outside the history and local video pages no empty-state panel is switched, but
                // the flip buttons are still hidden.
                if  (WelriRexPage.IsTopPage<PageHistoryVideo>())
                {
                    EmpityPanel.Instance.SwitchHistoryLocalEmpity(1);
                }
                else if (WelriRexPage.IsTopPage<PageLocalVideo>())
                {
                    EmpityPanel.Instance.SwitchHistoryLocalEmpity(2);
                }
                // On an empty list the flip buttons are hidden, since there is nothing to page
                // through.
                SendNotification(AppFacade.HIDE_FLIPBUTTON);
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
            // The panel is hidden at registration and stays hidden until ShowCardListPanel is
            // called.
            View.HideView();

            menuProxy = Facade.RetrieveProxy("SubHistoryListProxy") as SubHistoryListProxy;
        }

        public override IEnumerable<string> ListNotificationInterests
        {
            get
            {
                return new List<string>()
                {
                    AppFacade.REFRESH_HISTORY_CARD_LIST ,
                    AppFacade.INPUT_SLIDE_LEFT,
                    AppFacade.INPUT_SLIDE_RIGHT
                };
            }
        }

        public override void HandleNotification(INotification note)
        {
            switch (note.Name)
            {
                case AppFacade.REFRESH_HISTORY_CARD_LIST:
                    {
                        //只有对应的界面显示的期间收到通知才进行数据更新  卡片展示
                        if (View.gameObject.activeInHierarchy)
                        {
                            // The body must be a boxed int, namely the lock id sent with the page
                            // request. Any other type throws on this cast.
                            int id = (int)note.Body;
                            // A reply from an older page request has an outdated id and is
                            // dropped, leaving the newer page visible.
                            if (! LockManager.Instance.CheckNextLoadCardListValid(id))
                            {
                                Debug.Log("=====LockManager.Instance.CheckNextLoadCardListValid not valid");
                                return;
                            }
                            // The proxy is fetched again for every refresh, and its current Items
                            // are drawn.
                            SubHistoryListProxy proxy = (SubHistoryListProxy)Facade.RetrieveProxy("SubHistoryListProxy");
                            CardListRefresh(proxy.Items);
                        }
                        break;
                    }
                case AppFacade.INPUT_SLIDE_LEFT:
                    {
                        // A left slide means next page and a right slide means previous page. Both
                        // act only while the panel is visible and carry a fresh lock id, just as
                        // the buttons do.
                        if (View.gameObject.activeInHierarchy)
                        {
                            SendNotification(AppFacade.LOAD_HISTORY_NEXT_PAGE, LockManager.Instance.GenNextLoadCardListLockId());
                            GalnetixReportManager.ReportBeltetecGazeHome("slideleft");
                        }
                        break;
                    }
                case AppFacade.INPUT_SLIDE_RIGHT:
                    {
                        if (View.gameObject.activeInHierarchy)
                        {
                            SendNotification(AppFacade.LOAD_HISTORY_PREVIOUS_PAGE , LockManager.Instance.GenNextLoadCardListLockId());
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
    }
}
