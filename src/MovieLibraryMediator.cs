/*
 * Drives the movie library card panel. It turns the panel's card, previous, next and back events
 * into PureMVC notifications, report calls or page navigation, and it repaints the card list when
 * REFRESH_CATE_MOVIELIBRARY_LIST arrives. Paging is split: this class sends the next and previous
 * notifications, and the refresh reads the page number and total count back from
 * MovieLibrarySelectProxy.Instance. Slide gestures and the refresh take effect only while the
 * panel's game object is active in the hierarchy. Clicking a card either plays it at once or, for
 * a series card, fetches its videos first and plays the first one.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using WelriRex;

public class MovieLibraryMediator : Mediator 
{
    /// <summary>
    /// Invoked when the panel raises OnBack; if left unset, the back event does nothing.
    /// </summary>
    public Action OnPageBack;

    public const string NAME_HOME = "MovieLibraryMediator";

    /// <summary>
    /// Set true by every CardListRefresh call and never reset within this class.
    /// </summary>
    public bool FirstUpdateComplete;

    public MovieLibraryMediator(MovieLibraryPanel ViewComponent, string name)
        : base(name, ViewComponent)
    {
        // Must be assigned before View is read on the next lines, because View casts this field
        // and not the base view component.
        _MovieLibraryPanel = ViewComponent;

        // The panel starts hidden until ShowView is called.
        View.Hide();

        View.OnCardClick += this.CardItem_OnClick;
        View.OnPrevious += CardPanel_OnPrevious;
        View.OnNext += CardPanel_OnNext;

        ViewComponent.OnBack += CardPanel_OnReturn;
    }
    

    private MovieLibraryPanel View
    {
        get
        {
            return (MovieLibraryPanel)_MovieLibraryPanel;
        }
    }

    #region Method - OnClick CardPanel buttons
    private void CardPanel_OnReturn()
    {
        if (OnPageBack!=null)
        {
            OnPageBack();
        }
    }

    void CardPanel_OnPrevious()
    {
        // Sends no body, unlike the slide gestures in HandleNotification, which attach a fresh
        // lock id.
        SendNotification("LOAD_CARD_MOVIELIBRARY_PREVIOUS_PAGE");
        GalnetixReportManager.ReportBeltetecPianku("previous");
    }

    void CardPanel_OnNext()
    {
        SendNotification("LOAD_CARD_MOVIELIBRARY_NEXT_PAGE");
        GalnetixReportManager.ReportBeltetecPianku("next");
    }

    public void ShowCardListPanel(bool firstUpdateComplete = true)
    {
        if (!firstUpdateComplete)
        {
        }
    }

    /// <summary>
    /// Loads the items into the panel and shows the page and total count from the shared proxy. It
    /// then sets the empty-state panel: any item hides it, and an empty list switches it with 1 on
    /// the history page or 2 on the local page. On any other top page an empty list leaves it as it
    /// was.
    /// </summary>
    public void CardListRefresh(IList<ContentItemVO> items)
    {
        View.LoadCardList(items);
        View.ShowPageCount(MovieLibrarySelectProxy.Instance.CurrentPageNum, MovieLibrarySelectProxy.Instance.TotalVideoCount);

        FirstUpdateComplete = true;

        if (items.Count > 0)
        {
            EmpityPanel.Instance.Hide();
        }
        else if (WelriRexPage.IsTopPage<PageHistoryVideo>())
        {
            EmpityPanel.Instance.SwitchHistoryLocalEmpity(1);
        }
        else if (WelriRexPage.IsTopPage<PageLocalVideo>())
        {
            EmpityPanel.Instance.SwitchHistoryLocalEmpity(2);
        }
    }
    #endregion






    public override IEnumerable<string> ListNotificationInterests
    {
        get
        {
            return new List<string>
            {
                "REFRESH_CATE_MOVIELIBRARY_LIST",
                "INPUT_SLIDE_LEFT",
                "INPUT_SLIDE_RIGHT",
            };
        }
    }

    public override void HandleNotification(INotification note)
    {
        switch (note.Name)
        {
            case "REFRESH_CATE_MOVIELIBRARY_LIST":
                if(View.gameObject.activeInHierarchy)
                {
                    // The items come from the proxy registered as MovieLibraryProxy, while the
                    // page count shown in CardListRefresh comes from
                    // MovieLibrarySelectProxy.Instance.
                    var MovieLibrarySelectProxy = (MovieLibraryProxy)Facade.RetrieveProxy("MovieLibraryProxy");
                    CardListRefresh(MovieLibrarySelectProxy.Items);
                }
                break;
            case "INPUT_SLIDE_LEFT":
                if(View.gameObject.activeInHierarchy)
                {
                    // Sliding left moves forward a page and sliding right moves back; each gesture
                    // takes a new lock id from LockManager as the notification body.
                    SendNotification("LOAD_CARD_MOVIELIBRARY_NEXT_PAGE", LockManager.Instance.GenNextLoadCardListLockId());

                    GalnetixReportManager.ReportBeltetecGazeHome("slideleft");
                }
                break;
            case "INPUT_SLIDE_RIGHT":
                if(View.gameObject.activeInHierarchy)
                {
                    SendNotification("LOAD_CARD_MOVIELIBRARY_PREVIOUS_PAGE", LockManager.Instance.GenNextLoadCardListLockId());

                    GalnetixReportManager.ReportBeltetecGazeHome("slideright");
                }
                break;
            default:
                UnityEngine.Debug.LogError("CardListMediator.HandleNotification no case " + note.Name);
                break;
        }
    }

    private MovieLibraryPanel _MovieLibraryPanel;

    private void CardItem_OnClick(ContentItemVO cardItem)
    {
        // Blocks input first, before any loading or fade begins.
        VRBlock.Instance.blockInput(3);
        WelriRexIntent intent = new WelriRexIntent();

        if (cardItem.isMovieLibrarySeries)//电影库二级页面
        {
            GalnetixDataManager.currentMovieLibraryCategory = new CurrentCategoryInfo(cardItem);
            GalnetixDataManager.SetMovieLibraryCategory();

            // The id is read from currentActiveCategory only after the two lines above have run.
            CgiManager.Instance.LoadVideoDataByMovieLibrary(GalnetixDataManager.currentActiveCategory.data.data.id, result =>
            {
                GalnetixScreenFadeOut.FadeBlack2Black(() =>
                {
                    // Null or empty contents end in the empty-data toast instead of playback. With
                    // results, the first item becomes the entry video and the current play item,
                    // and result.total is kept as the play count.
                    if (result.contents != null && result.contents.Count > 0)
                    {
						MovieLibrarySelectProxy.Instance.TotalPlayVideoCount = result.total;
						intent.PutData("data", result.contents [0]);
						PagePlayVideo.entryVideoId = result.contents [0].videoID;
						MovieLibrarySelectProxy.Instance.CurrentPlayContentItemVO = result.contents [0];

                        WelriRexPage.ShowPage<PagePlayVideo>(intent);
						SendNotification("REPORT_VODVV");//上报VV
                    }
                    else
                    {
                        GalnetixToast.ShowEmptyData();
                    }
                });
            }, errorMsg =>
            {
                // A failed load shows the failure toast without any fade.
                GalnetixToast.ShowDataFail();
            }, 1, 1);
        }
        else//电影
        {
            // Plays the card itself with no fetch, but the category is still recorded from the
            // card first.
            GalnetixDataManager.currentMovieLibraryCategory = new CurrentCategoryInfo(cardItem);
            intent.PutData("data", cardItem);

            GalnetixScreenFadeOut.FadeBlack2Black(() =>
            {
                WelriRexPage.ShowPage<PagePlayVideo>(intent);
				PagePlayVideo.entryVideoId = cardItem.videoID;
				SendNotification("REPORT_VODVV");//上报VV
            });
        }

        // Reported right away on every click, without waiting for the fetch or the fade.
        GalnetixReportManager.ReportBeltetecPianku("play");
    }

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
