/*
 * Keeps search results and paging for one lazily created proxy. Items casts the proxy's Data to a
 * list, which UpdateCardData refills from a result before sending a refresh notification. The
 * paging methods load nothing; they work out the neighbouring page and send
 * "SEARCH_RESULT_CURRENTPAGE" with the search text and that page.
 */
using System.Collections;
using System.Collections.Generic;
using AVOSCloud;
using UnityEngine;
using HaiVR;
using UnityEngine.UI;




public class SearchResultProxy : PureMVC.Patterns.Proxy
{	

	private static SearchResultProxy instance;
	public new const string NAME = "SearchResultProxy";

	public ResultContents resultContents;

	/// <summary>
	/// Page size LoadNextPage uses to tell whether a later page exists.
	/// </summary>
	public const int ITEM_COUNT_PER_PAGE = 10;

	public string SearchResultTitle;
	public int CurrentPageNum = 1;
	public int TotalVideoCount = 1;

	/// <summary>
	/// Data starts as an empty list, which Items relies on when casting.
	/// </summary>
	public SearchResultProxy() : base(NAME, new List<ContentItemVO>()){
		
	}
	
	public static SearchResultProxy Instance {
		get {
			if (instance == null) {
				instance = new SearchResultProxy ();
			}
			return instance;
		}
	}

	public  IList<ContentItemVO> Items {
		get { return (IList<ContentItemVO>)Data; }
	}

	IList<ContentItemVO> LocalContents = new List<ContentItemVO>(); 

	public void LoadPreviousPage(int PageNum,int Total,string searchData){
		List<object> noteList = new List<object> ();
		int total = Total;
		UnityEngine.Debug.LogFormat ("LoadNextPage Total{0}; PageNum{1}", Total, PageNum);
		int pageNum = PageNum;
		// Page 1 or lower has no previous page, so nothing is sent.
		if (pageNum <= 1)
			return;

		pageNum--;
		// Payload order is search text first, then page number.
		noteList.Add (searchData);
		noteList.Add (pageNum);
		SendNotification ("SEARCH_RESULT_CURRENTPAGE", noteList);
	}

	public void LoadCardData(Dictionary<int,string> CurrentSelectopions,string CategoryId,int pageNum){
	}

	void UpdateCardData(ResultContents result){
		// With null contents the list is emptied and an empty-data toast shown, with no refresh
		// notification.
		if (result.contents == null) {
			UnityEngine.Debug.Log ("CardListProxy.UpdateCardData result.contents is null");
			Items.Clear ();
			GalnetixToast.ShowEmptyData ();
			return;
		}
		Items.Clear ();
		foreach(ContentItemVO item in result.contents)
		{
			Items.Add(item);
		}

		SendNotification ("REFRESH_CATE_MOVIELIBRARY_LIST");
	}

	public void LoadVideosByPage(ResultContents resultContents){
		// Records only the paging counters; Items is untouched.
		CurrentPageNum = resultContents.pn;
		TotalVideoCount = resultContents.total;
	}

	public void LoadNextPage(int PageNum,int Total,string searchData){
		List<object> noteList = new List<object> ();
		int total = Total;
		UnityEngine.Debug.LogFormat ("LoadNextPage Total{0}; PageNum{1}", Total, PageNum);
		int pageNum = PageNum;
		// For example, page 3 with Total 30 gives 30 >= 30, so nothing is sent; Total 31 sends
		// page 4.
		if (pageNum*ITEM_COUNT_PER_PAGE >= Total) 
			return;
		pageNum++;
		noteList.Add (searchData);
		noteList.Add (pageNum);
		SendNotification ("SEARCH_RESULT_CURRENTPAGE", noteList);
	}
}
