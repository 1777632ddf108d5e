/*
 * Keeps the quick page-flip bar in step with whichever paged list is on top: the cinema, 360,
 * movie library or search result page. Dragging the slider becomes that page's own load
 * notification. Refresh notifications recompute total pages, current page text and slider position
 * from the matching proxy or the active category. Notifications are ignored while the bar's game
 * object is inactive. The isShowRecordedPageView flag is raised by a category click and lowered by
 * page loads and by every refresh, so the last recorded page is offered at most once after each
 * category click.
 */
using PureMVC.Patterns;
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;
using WelriRex;

public class QuickFlipMediator : Mediator
{
    public const string NAME = "QuickFlipMediator";

    public const string NAME_CINEMA = "QuickFlipMediator_CINEMA";
	public const string NAME_MOVIELIBRARY = "QuickFlipMediator_MOVIELIBRARY";
	public const string NAME_SEARCHRESULT = "QuickFlipMediator_SEARCHRESULT";

    /// <summary>
    /// tabName only picks the bar's vertical offset: the giant screen home and movie library tabs
    /// sit at -349, the search result at -303, and any other name keeps the prefab position.
    /// </summary>
    public QuickFlipMediator(QuickFlipPanel ViewComponent, string name, string tabName = "")
        : base(name, ViewComponent)
    {
        if (tabName == "GiantScreenMediator_HOME")
        {
            View.transform.localPosition = new Vector3(0, -349, 0);
        }

        if (tabName == MovieLibraryMediator.NAME_HOME)
        {
            View.transform.localPosition = new Vector3(0, -349, 0);
        }

		if (tabName == "SearchResultMediator"){
			View.transform.localPosition = new Vector3(0, -303, 0);
		}
        View.onClickSlider += OnClickSliderMediator;
    }

    #region 属性
    private QuickFlipPanel View
    {
        get
        {
            return (QuickFlipPanel)ViewComponent;
        }
    }
    #endregion 属性

    #region 方法
    #region 方法 - 界面操作

    /// <summary>
    /// 拖动页码后进行跳转
    /// </summary>
    /// <param name="pageNumber">Page number.</param>
    private void OnClickSliderMediator(int pageNumber)
    {
        // Each branch routes the chosen page to the top page's loader; if none of the four pages
        // is on top, the drag is ignored.
        if (WelriRexPage.IsTopPage<PageTabCinema>())
        {
            // The cinema and 360 requests carry the page number and a fresh lock id in their
            // bodies.
            var info = new GiantScreenCatProxy.CategoryInfo(GalnetixDataManager.currentActiveCategory.data.CategoryId, pageNumber, LockManager.Instance.GenNextLoadCardListLockId());
            GalnetixUtReportManager.OnPageSwitchButtonClick("Page_Cimema", "Click_tab", "Click_filp");
            SendNotification("LOAD_CATE_GIANTSCREEN_LIST", info);
        }
        else if (WelriRexPage.IsTopPage<PageTabPano360>())
        {
            var info = new CategoryListProxy.CategoryInfo(GalnetixDataManager.currentActiveCategory.data.CategoryId, pageNumber, LockManager.Instance.GenNextLoadCardListLockId());
            GalnetixUtReportManager.OnPageSwitchButtonClick("Page_360", "Click_tab", "Click_filp");
            SendNotification("LOAD_CARD_LIST", info);
        }
        else if (WelriRexPage.IsTopPage<PageMovieLibrary>())
        {
            // The movie library load carries no body, so the page is written to the shared proxy
            // first.
            MovieLibrarySelectProxy.Instance.CurrentPageNum = pageNumber;
            SendNotification("LOAD_CATE_MOVIELIBRARY_LIST");
        }
		else if (WelriRexPage.IsTopPage<PageSearchResult>()){
			// Packed as [title, page]. SearchMediator reads element 0 with ToString and element 1
			// with Convert.ToInt32, so the order must match.
			var list = new List<object>();
			list.Add(SearchResultProxy.Instance.SearchResultTitle);
			list.Add(pageNumber);

			SendNotification("SEARCH_RESULT_CURRENTPAGE", list);
		}
    }

    public void ShowView()
    {
        View.ShowView();
    }

    public void HideView()
    {
        View.HideView();
    }
    #endregion 方法 - 界面操作
    #endregion 方法
    #region 方法 - mediator

    public override void OnRegister()
    {
        base.OnRegister();
        // The bar stays hidden from registration until ShowView is called.
        HideView();
    }
    #endregion
    #region 方法 - 接收消息

    public override IEnumerable<string> ListNotificationInterests
    {
        get
        {
            IList<string> list = new List<string>();
            list.Add("REFRESH_CARD_LIST");
            list.Add("LOAD_CARD_NEXT_PAGE");
            list.Add("LOAD_CARD_PREVIOUS_PAGE");
            list.Add("Click_CATEGORY_ITEM");
            list.Add("REFRESH_GIANTCARD_LIST");
            list.Add("LOAD_CARDCATEGIANT_NEXT_PAGE");
            list.Add("LOAD_CARDCATEGIANT_PREVIOUS_PAGE");
            list.Add("REFRESH_CATE_MOVIELIBRARY_LIST");
            list.Add("LOAD_CARD_MOVIELIBRARY_NEXT_PAGE");
            list.Add("LOAD_CARD_MOVIELIBRARY_PREVIOUS_PAGE");
			list.Add("SEARCH_RESULT_BACK");
			list.Add("SEARCH_RECOMAND_BACK");
            return list;
        }
    }

    /// <summary>
    /// True means the next refresh may jump to the last recorded page; see the condition in
    /// RefreshQuickFlipPanelByItemCount.
    /// </summary>
    public bool isShowRecordedPageView = true;

    /// <summary>
    /// ItemCount is the page size of the list being refreshed; it must be non-zero because it is
    /// used as a divisor.
    /// </summary>
    private void RefreshQuickFlipPanelByItemCount(int ItemCount)
    {
        int totalVideo;
        int currentpage;

		if(WelriRexPage.IsTopPage<PageMovieLibrary>()){
			totalVideo = MovieLibrarySelectProxy.Instance.TotalVideoCount;
			currentpage = MovieLibrarySelectProxy.Instance.CurrentPageNum;
		}else if (WelriRexPage.IsTopPage<PageSearchResult>()){
			totalVideo = SearchResultProxy.Instance.TotalVideoCount;
			currentpage = SearchResultProxy.Instance.CurrentPageNum;
		}else{
			totalVideo = GalnetixDataManager.currentActiveCategory.TotalVideoCount;
			currentpage = GalnetixDataManager.currentActiveCategory.CurrentPageNum;
		}

        // Ceiling division: 23 videos at 10 per page give 2 remainder 3, so 3 pages, while 20 give
        // exactly 2. Zero videos give zero pages.
        var PageCount = totalVideo % ItemCount == 0 ? totalVideo / ItemCount : totalVideo / ItemCount + 1;

        View.setTotalPage(PageCount);

        View.setCurrentPageText(currentpage);

        // Maps the 1-based page to a 0 to 1 slider value: page 2 of 3 gives (2−1)/(3−1) = 0.5.
        // Page 0 is clamped to 0, and a one-page or empty list divides by 1, so there is no
        // division by zero.
        View.setSliderCurrentPagePoint((currentpage > 0 ? currentpage - 1f : 0f) / (PageCount > 1 ? PageCount - 1 : 1));

		// The movie library and search result pages never show the recorded page. Other lists show
		// it only on the first refresh after a category click, when the item number is 1 and the
		// active category is past page 1.
		if (WelriRexPage.IsTopPage<PageMovieLibrary>() || WelriRexPage.IsTopPage<PageSearchResult>())
		{

		}
		else if (GalnetixDataManager.currentActiveCategory.data.ClickItemNumber == 1 && GalnetixDataManager.currentActiveCategory.CurrentPageNum > 1 && isShowRecordedPageView)
		{
			View.showlastRecordedPage();
		}
		
        // Cleared after every refresh, so later refreshes of the same category skip the recorded
        // page.
        isShowRecordedPageView = false;
    }

    /// <summary>
    /// Every handled case returns early while the bar is inactive, so the flag and the proxies are
    /// left untouched then.
    /// </summary>
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            
            case "REFRESH_CATE_MOVIELIBRARY_LIST":
                if (!View.gameObject.activeInHierarchy)
                {
                    return;
                }
                // Page sizes differ per list: 10 for the movie library and search, 5 for giant
                // screen cards and 6 for the card list.
                RefreshQuickFlipPanelByItemCount(10);
                break;

            case "REFRESH_GIANTCARD_LIST":
                if (!View.gameObject.activeInHierarchy)
                {
                    return;
                }
                RefreshQuickFlipPanelByItemCount(5);
                break;

            case "REFRESH_CARD_LIST":
                if (!View.gameObject.activeInHierarchy)
                {
                    return;
                }
                RefreshQuickFlipPanelByItemCount(6);
                break;

            case "Click_CATEGORY_ITEM":
                if (!View.gameObject.activeInHierarchy)
                {
                    return;
                }
                // A category click re-arms the recorded-page jump for the next refresh.
                isShowRecordedPageView = true;
                break;
            case "LOAD_CARDCATEGIANT_NEXT_PAGE":
            case "LOAD_CARD_NEXT_PAGE":
                if (!View.gameObject.activeInHierarchy)
                {
                    return;
                }
                // Paging by hand cancels a pending recorded-page jump.
                isShowRecordedPageView = false;
                break;

            case "LOAD_CARDCATEGIANT_PREVIOUS_PAGE":
            case "LOAD_CARD_PREVIOUS_PAGE":
                if (!View.gameObject.activeInHierarchy)
                {
                    return;
                }
                isShowRecordedPageView = false;
                break;
            case "LOAD_CARD_MOVIELIBRARY_NEXT_PAGE":
            case "LOAD_CARD_MOVIELIBRARY_PREVIOUS_PAGE":
                if (!View.gameObject.activeInHierarchy)
                {
                    return;
                }
                isShowRecordedPageView = false;
                break;
			case "SEARCH_RESULT_BACK":
				if (!View.gameObject.activeInHierarchy)
				{
					return;
				}
				// The search totals are stored on SearchResultProxy before refreshing, because
				// RefreshQuickFlipPanelByItemCount reads them back from there while the search
				// result page is on top.
				SearchResultProxy.Instance.TotalVideoCount = (notification.Body as ResultContents).total;
				SearchResultProxy.Instance.CurrentPageNum = (notification.Body as ResultContents).pn;
				RefreshQuickFlipPanelByItemCount(10);
				break;
			case "SEARCH_RECOMAND_BACK":
				if (!View.gameObject.activeInHierarchy)
				{
					return;
				}
				// Recommendations are shown as one full page: 10 videos at 10 per page give a
				// single page, with current page 1.
				SearchResultProxy.Instance.TotalVideoCount = 10;
				SearchResultProxy.Instance.CurrentPageNum = 1;
				RefreshQuickFlipPanelByItemCount(10);
				break;
        }

    }
    #endregion
}
