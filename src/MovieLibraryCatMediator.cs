/*
 * Drives the movie library category panel and keeps it in step with the category proxy and the
 * shared selection proxy. The constructor hides the panel and hooks its option-update event; that
 * event clears the selection state, asks for the movie list again and sends a report. When
 * GET_MOVIELIBRARY_INFO arrives while the panel is active, the mediator shows the item's title,
 * records the item and asks the category proxy to load its categories. When
 * SUBMIT_MOVIELIBRARYCAT_INFO arrives, it fills the panel from the proxy's items, rebuilds the
 * selections from them and asks for the list again.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using WelriRex;

/// <summary>
/// 底层类目Mediator，左边的菜单树
/// </summary>
public class MovieLibraryCatMediator : Mediator
{
    /// <summary>
    /// Hides the base NAME with new; the same string is passed to the base constructor as this
    /// mediator's key.
    /// </summary>
    public new const string NAME = "MovieLibraryCatMediator";

    /// <summary>
    /// Set in OnRegister; GetMovieLibraryCatProxy fetches it again if it is still null.
    /// </summary>
    MovieLibraryCatProxy cateProxy;

    /// <summary>
    /// The item last received with GET_MOVIELIBRARY_INFO; the same reference is also given to the
    /// selection proxy.
    /// </summary>
    public ContentItemVO contentItemVO;

    public MovieLibraryCatMediator(MovieLibraryCatPanel ViewComponent)
        : base(NAME, ViewComponent)
    {
        this.ViewComponent = ViewComponent;
        View.HideView();
        // Option changes on the panel reach OnUpdateOpions through this subscription from the
        // moment the mediator is built, even before it is registered.
        View.OnUpdateOpions += OnUpdateOpions;
    }

    MovieLibraryCatPanel View
    {
        get
        {
            return (MovieLibraryCatPanel)ViewComponent;
        }
    }

    private void OnUpdateOpions()
    {
        // The reset runs before the notification is sent, so whatever handles the list load sees
        // the cleared selections.
        MovieLibrarySelectProxy.Instance.ResetMovieLibrarySelectProxy();
        SendNotification("LOAD_CATE_MOVIELIBRARY_LIST");
        GalnetixReportManager.ReportBeltetecPianku("select");
    }

    private void CategoryItem_LoadList(ContentItemVO contentData, int pageNumber)
    {
        // The current cinema category is replaced before the request is built, and each call takes
        // a fresh lock id, so each load request carries its own id.
        GalnetixDataManager.currentCinemaCategory = new CurrentCategoryInfo(contentData);
        GalnetixDataManager.SetMovieLibraryCategory();
        MovieLibraryCatProxy.CategoryInfo info = new MovieLibraryCatProxy.CategoryInfo(contentData.CategoryId,
            pageNumber, LockManager.Instance.GenNextLoadCardListLockId());
        // Click_CATEGORY_ITEM goes out before the load request, so its handlers run first.
        SendNotification("Click_CATEGORY_ITEM");
        SendNotification("LOAD_CATE_GIANTSCREEN_LIST", info);
    }


    public override void OnRegister()
    {
        base.OnRegister();
        cateProxy = Facade.RetrieveProxy("MovieLibraryCatProxy") as MovieLibraryCatProxy;
    }


    public void ShowCategoryPanel()
    {
        View.ShowView();
    }

    public void HideTextScreenPanel()
    {
        View.HideTextScreenPanel();
    }

    public void HideCategoryPanel()
    {
        View.HideView();
    }

    /// <summary>
    /// Only these three names reach HandleNotification; a new list is built on each read.
    /// </summary>
    public override IEnumerable<string> ListNotificationInterests
    {
        get
        {
            IList<string> InterestList = new List<string>();
            InterestList.Add("GET_MOVIELIBRARY_INFO");
            InterestList.Add("SUBMIT_MOVIELIBRARYCAT_INFO");
            InterestList.Add("SAVE_CARD_LIST_PN");
            return InterestList;
        }
    }

    public override void HandleNotification(INotification note)
    {
        switch (note.Name)
        {
            case "SUBMIT_MOVIELIBRARYCAT_INFO":
                MovieLibraryCatProxy proxy = (MovieLibraryCatProxy)Facade.RetrieveProxy("MovieLibraryCatProxy");
                View.LoadCategoryList(proxy.Items);
                // The selection state is cleared first and then seeded from the same proxy items
                // the panel has just shown.
                MovieLibrarySelectProxy.Instance.ResetMovieLibrarySelectProxy();
                MovieLibrarySelectProxy.Instance.SetCurrentSelectopionsInit(proxy.Items);
                SendNotification("LOAD_CATE_MOVIELIBRARY_LIST");
                break;
            case "SAVE_CARD_LIST_PN":
                // The body must be a CategoryListProxy.CategoryInfo, or the cast throws
                // InvalidCastException.
                CategoryListProxy.CategoryInfo x = (CategoryListProxy.CategoryInfo) note.Body;
                break;
            case "GET_MOVIELIBRARY_INFO":
                // The notification is ignored while the panel is inactive in the hierarchy.
                if (View.gameObject.activeInHierarchy)
                {
                    GalnetixDataManager.SetMovieLibraryCategory();
                    // The as cast yields null when the body is not a ContentItemVO, and that null
                    // is then passed to the title, the selection proxy and the load call.
                    contentItemVO = note.Body as ContentItemVO;
                    View.SetMovieLibraryPanelTitleValue(contentItemVO);
                    MovieLibrarySelectProxy.Instance.CurrentSelectContentItemVO = contentItemVO;
                    GetMovieLibraryCatProxy().LoadCategoryData(contentItemVO);
                }
                break;
            default:
                // Any name outside the three listed interests is logged as an error.
                Debug.LogError("GiantScreenCatMediator.HandleNotification no case " + note.Name);
                break;
        }
    }

    /// <summary>
    /// Fetches the proxy lazily, so a null cache from OnRegister is filled on first use.
    /// </summary>
    public MovieLibraryCatProxy GetMovieLibraryCatProxy()
    {
        if (cateProxy == null)
        {
            cateProxy = Facade.RetrieveProxy("MovieLibraryCatProxy") as MovieLibraryCatProxy;
        }
        return cateProxy;
    }
}
