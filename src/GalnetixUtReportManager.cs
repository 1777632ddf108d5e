/*
 * Builds analytics events for page views, clicks, content exposure and playback and forwards them
 * to UtAnalystic.UT. Lookup tables filled by the static constructor turn logical keys into
 * tracking codes, page names and button names, with fallbacks for unknown keys. Click handlers
 * join these codes with tab and card positions into spm strings, and for cards also scm strings
 * read from the active category. They store the results in page_url and page_scm, and
 * UpdateNextPageProperty then sends them as next-page properties. Play page handlers pick a page
 * from GalnetixDataManager category flags, checked in a fixed priority order.
 */
using System.Collections.Generic;
using System.Text;
using UtAnalystic;
using System;
using UnityEngine;
using LorsaNex;

using WelriRex;


public class GalnetixUtReportManager
{
	public static Dictionary<string,string> spmArgs;
	/// <summary>
	/// Page names sent with events; OnPageAppearWithProperty and OnExposureContent ignore any key
	/// missing from this map.
	/// </summary>
	public static Dictionary<string,string> pageName;
	/// <summary>
	/// Short control names that get joined with positions to form button names and spm segments;
	/// several keys share one name, such as "pagedown".
	/// </summary>
	public static Dictionary<string,string> buttonName;
	/// <summary>
	/// Exposure zone per page key; pages without an entry fall back to "args1".
	/// </summary>
	public static Dictionary<string,string> ExposureArgs;
    
	/// <summary>
	/// Last spm built by a navigation or card click; UpdateNextPageProperty sends it as "spm-url"
	/// and leaves it set, so it carries over to later updates.
	/// </summary>
	public static string page_url;
	/// <summary>
	/// scm of the last card click, nulled by all-movie and local clicks and emptied after each
	/// UpdateNextPageProperty, so each value goes out with at most one next-page update.
	/// </summary>
	public static string page_scm;
	
	/// <summary>
	/// Written by SetResolution as width x height; ResetProPlayLogData sets it to empty.
	/// </summary>
	static string resolutionString;
	/// <summary>
	/// Sent as "vv_id" by onPlayPageDisAppear when non-empty and cleared there after the send.
	/// </summary>
	public static string vv_id;
	static string networktype;
	/// <summary>
	/// Set by SetQuitTime and SetQuitPoint; ResetProPlayLogData leaves these two untouched.
	/// </summary>
	static int quitTime;
	static int quitPoint;

	static int currentTime;
	/// <summary>
	/// Zeroed by ResetProPlayLogData.
	/// </summary>
	static int enterTime;
	static int startTime;
	
	/// <summary>
	/// Fills each lookup table once, before the class is first used. Dictionary.Add throws on a
	/// repeated key, so adding a key that is already present would make the type initializer fail
	/// and every later access to the class throw TypeInitializationException.
	/// </summary>
	static GalnetixUtReportManager()
	{
		spmArgs=new Dictionary<string, string>();
		//--page
		spmArgs.Add("Page_Live_Preview", "a2h4x.9517683");
		spmArgs.Add("Page_360", "a2h4x.9517550");
		spmArgs.Add("Page_Live", "a2h4x.9517571");
		spmArgs.Add("Page_Cimema", "a2h4x.9517562");
        spmArgs.Add("Page_Cimema_Comic", "a2h4x.9529220");
        spmArgs.Add("Page_Cimema_Drama", "a2h4x.9529073");
        spmArgs.Add("Page_Cimema_Movie", "a2h4x.9529039");
        spmArgs.Add("Page_Cimema_Show", "a2h4x.9529173");
		spmArgs.Add("Page_Local", "a2h4x.9517589");
		spmArgs.Add("Page_History", "a2h4x.9517594");
		spmArgs.Add("Page_Navigation", "a2h4x.9518114");
		
		//--event
		spmArgs.Add("Click_tab_360","a2h4x.9518114.topleft.360");
		spmArgs.Add("Click_tab_live","a2h4x.9518114.topleft.live");
		spmArgs.Add("Click_tab_cinema","a2h4x.9518114.topleft.movie");
		spmArgs.Add("Click_tab_local","a2h4x.9518114.topright.local");	
		spmArgs.Add("Click_tab_login","a2h4x.9518114.topleft.login");
		spmArgs.Add("Click_tab_history","a2h4x.9518114.topright.history");
		spmArgs.Add("Click_local_next","a2h4x.9517589.local.pagedown");
		spmArgs.Add("Click_local_previous","a2h4x.9517589.local.pageup");
		spmArgs.Add("Click_local_back","a2h4x.9517589.local.back");
		spmArgs.Add("Click_local_card", "a2h4x.9517589.local.hori");
		spmArgs.Add("Click_live_next", "a2h4x.9517571.live.pagedown");
		spmArgs.Add("Click_live_previous", "a2h4x.9517571.live.pageup");
		spmArgs.Add("Click_tab_down", "a2h4x.9517550.tab.down");
		spmArgs.Add("Click_tab_up", "a2h4x.9517550.tab.up");

		pageName=new Dictionary<string, string>();
		pageName.Add("Page_360", "page_youkuvrpro360");
		pageName.Add("Page_Live_Preview", "page_youkuvrproliveplay1");
		pageName.Add("Page_Live", "page_youkuvrprolive");
		pageName.Add("Page_Cimema", "page_youkuvrpromovie");
        pageName.Add("Page_Cimema_Comic", "page_youkuvrprocomiclibrary");
        pageName.Add("Page_Cimema_Drama", "page_youkuvrprodramalibrary");
        pageName.Add("Page_Cimema_Movie", "page_youkuvrprolibrary");
        pageName.Add("Page_Cimema_Show", "page_youkuvrproshowlibrary");
		pageName.Add("Page_Local", "page_youkuvrprolocal");
		pageName.Add("Page_History", "page_youkuvrprohistory");
		pageName.Add("Page_Navigation", "page_youkuvrpronavigation");
        
		buttonName=new Dictionary<string, string>();
		
		buttonName.Add("Click_tab_360","360");
		buttonName.Add("Click_tab_live","live");
		buttonName.Add("Click_tab_cinema","movie");
		buttonName.Add("Click_tab_local","local");		
		buttonName.Add("Click_tab_login","login");
		buttonName.Add("Click_tab_history","history");
		buttonName.Add("Click_local_next","pagedown");
		buttonName.Add("Click_local_card","hori");
		buttonName.Add("Click_local_previous","pageup");
		buttonName.Add("Click_local_back","back");
		buttonName.Add("Click_live_next","pagedown");
		buttonName.Add("Click_live_previous","pageup");
		buttonName.Add("Click_switch_page", "pageswitchclick");
		buttonName.Add("Click_video_card", "hori");
		buttonName.Add("Click_tab", "tab");
		buttonName.Add("Click_filp", "pageturn");
        buttonName.Add("Click_library", "select");
        
		ExposureArgs = new Dictionary<string, string>();
		ExposureArgs.Add("Page_360", "360videoexposure");
		ExposureArgs.Add("Page_Live", "livevideoexposure");
		ExposureArgs.Add("Page_Cimema", "movievideoexposure");
	}

	/// <summary>
	/// Reports the current cinema category page: its CategoryId picks a page key, and two of the
	/// ids both map to the movie library page. Nothing is sent when there is no current category,
	/// no data, or an id outside the five listed.
	/// </summary>
	public static void OnPageAppearWithProperty()
	{
        string pageKey = null;

        var curCategory = GalnetixDataManager.currentCinemaCategory;
        if (curCategory != null && curCategory.data != null)
        {
            switch (curCategory.data.CategoryId)
            {
                case 2007000074:
                pageKey = "Page_Cimema_Movie";
                break;
                case 2007000075:
                pageKey = "Page_Cimema_Movie";
                break;
                case 2007000069:
                pageKey = "Page_Cimema_Drama";
                break;
                case 2007000071:
                pageKey = "Page_Cimema_Show";
                break;
                case 2007000070:
                pageKey = "Page_Cimema_Comic";
                break;
                default:
                pageKey = null;
                break;
            }
        }
        
        if (pageKey == null)
            return;

        OnPageAppearWithProperty(pageKey);
	}

	/// <summary>
	/// Sends a page appear for the mapped page name, then a page PV whose "spm-cnt" is the key's
	/// code; keys missing from pageName are ignored. pagekey must not be null, because ContainsKey
	/// throws on null.
	/// </summary>
	public static void OnPageAppearWithProperty(String pagekey)
	{
		if (!pageName.ContainsKey(pagekey)) 
		{
			return;
		}
		String thispagename = TryGetPageName (pagekey);

		OnPageAppearDonotSkip (thispagename);
        
        UpdatePagePV(pagekey);
        
	}


	/// <summary>
	/// Sends an exposure event for a known page, with the page name as both the page and the object
	/// title and the exposure zone as the first argument. Example: "Page_Local" has a page name but
	/// no exposure zone, so the zone sent is "args1".
	/// </summary>
	internal static void OnExposureContent(string pagekey)
	{
		if (!pageName.ContainsKey(pagekey)) 
		{
			return;
		}
		String thispagename = TryGetPageName (pagekey);
		String exposeZone = TryGetExposeZone (pagekey);
		
		Dictionary<string,string> customArgs=new Dictionary<string, string>();
		customArgs.Add("object_title ", thispagename);
		onActionExpose (thispagename, exposeZone, null, null, customArgs);
	}
	
	/// <summary>
	/// This wrapper and the ones that follow pass their arguments unchanged to the matching
	/// UtAnalystic.UT call.
	/// </summary>
	public static void onKillProcess()
	{
		UtAnalystic.UT.onKillProcess();
	}
	
	public static void CheckSecuritySdk()
	{
		UtAnalystic.UT.onSecuritySdk();
	}
	
	public static void OnGlobalProperty(String globalValue)
	{
		UtAnalystic.UT.onGlobalProperty(globalValue);
	}
	
	public static void OnGlobalProperty(String globalKey, String globalValue)
	{
		UtAnalystic.UT.onGlobalProperty(globalKey, globalValue);
	}
	
	public static void OnUpdateUserAccount(String userName, String userId)
	{
		UtAnalystic.UT.onUpdateUserAccount(userName, userId);
	}
	
	public static void OnTurnOffAutoPageTrack()
	{
		UtAnalystic.UT.onTurnOffAutoPageTrack();
	}
	
	
	public static void OnPageDisAppear()
	{
		UtAnalystic.UT.onPageDisAppear();
	}

	/// <summary>
	/// Tab index that OnPageSwitchButtonClick writes into its spm and button name; it is read at
	/// call time, so it must be set before the click is reported.
	/// </summary>
	internal static int tab_postion = 0;
	internal static int card_position = 0;

	/// <summary>
	/// With tab_postion 2, tabKey "Click_tab" and buttonKey "Click_switch_page", the spm is the
	/// page code plus ".tab2.pageswitchclick" and the button name is "tab2_pageswitchclick". This
	/// handler leaves page_url and page_scm untouched and sends no next-page update.
	/// </summary>
	internal static void OnPageSwitchButtonClick(String pageKey, String tabKey, String buttonKey)
	{
		int tabPostion = tab_postion;

		Dictionary<string,string> customArgs=new Dictionary<string, string>();

		String spmCnt = TryGetSpm (pageKey) + "." + TryGetButtonName(tabKey) + tabPostion + "."+ TryGetButtonName(buttonKey);
		String pagename=TryGetPageName (pageKey);
		String buttonname = TryGetButtonName (tabKey) + tabPostion + "_"+ TryGetButtonName(buttonKey);
		customArgs.Add ("spm", spmCnt);
		
		OnControlHitEvent (pagename, buttonname, customArgs);
	}

	internal static void OnNavigationButtonClick(String pageKey, String buttonKey)
	{
        String spmCnt = TryGetSpm(buttonKey);
        page_url = spmCnt;

        Dictionary<string,string> customArgs=new Dictionary<string, string>(); 

        customArgs.Add ("spm", spmCnt);

        String pagename=TryGetPageName (pageKey); 
        String buttonname=TryGetButtonName(buttonKey); 

        OnControlHitEvent (pagename, buttonname, customArgs);

        UpdateNextPageProperty();
	}

	/// <summary>
	/// Reports a plain click with the button's own event code; unlike a navigation click, it
	/// changes no next-page state.
	/// </summary>
	internal static void OnButtonClick(String pageKey, String buttonKey)
	{
		Dictionary<string,string> customArgs=new Dictionary<string, string>(); 
		String spmCnt = TryGetSpm (buttonKey);

		customArgs.Add ("spm", spmCnt);

     	String pagename=TryGetPageName (pageKey); 
		String buttonname=TryGetButtonName(buttonKey); 
		
		OnControlHitEvent (pagename, buttonname, customArgs);
	}

	/// <summary>
	/// Same event as OnButtonClick.
	/// </summary>
	internal static void OnTabButtonClick(String pageKey, String buttonKey)
	{
		Dictionary<string,string> customArgs=new Dictionary<string, string>(); 
		String spmCnt = TryGetSpm (buttonKey);
		
		customArgs.Add ("spm", spmCnt);
		
		String pagename=TryGetPageName (pageKey); 
		String buttonname=TryGetButtonName(buttonKey); 
		
		OnControlHitEvent (pagename, buttonname, customArgs);
	}

	/// <summary>
	/// Builds the spm from the page code rather than the button's code: with buttonKey "Click_tab",
	/// postion 3 and channel_id 7, the spm is the page code plus ".tab.3", the button name is
	/// "tab3", and channel_id is sent as "7".
	/// </summary>
	internal static void OnTabButtonClick(String pageKey, String buttonKey,int postion,int channel_id)
	{
		Dictionary<string,string> customArgs=new Dictionary<string, string>(); 
		String spmCnt = TryGetSpm (pageKey) + "." + TryGetButtonName(buttonKey) + "." + postion;
		customArgs.Add ("spm", spmCnt);
		customArgs.Add("channel_id",channel_id + "");
		String pagename=TryGetPageName(pageKey);
		String buttonname=TryGetButtonName(buttonKey) + postion;
		OnControlHitEvent (pagename, buttonname, customArgs);
		
	}

	/// <summary>
	/// With postion 1 and buttonKey "Click_library", the spm is the page code plus ".tab1.select"
	/// and the button name is "tab1_select". page_scm is nulled, so the following next-page update
	/// carries only "spm-url".
	/// </summary>
	internal static void OnAllMovieButtonClick(String pageKey, String buttonKey,int postion)
	{
		Dictionary<string,string> customArgs=new Dictionary<string, string>(); 
		String spmCnt = TryGetSpm (pageKey) + ".tab" + postion + "."+ TryGetButtonName(buttonKey);
		page_url = spmCnt;
		page_scm = null;

		customArgs.Add ("spm", spmCnt);
		
		String pagename=TryGetPageName (pageKey); 
		String buttonname= "tab" + postion + "_" + TryGetButtonName(buttonKey); 
		OnControlHitEvent (pagename, buttonname, customArgs); 

		UpdateNextPageProperty();
	}

	/// <summary>
	/// Reads GalnetixDataManager.currentActiveCategory.data, so both must be non-null or the call
	/// throws before anything is sent. The scm joins a fixed prefix, "manual", the category id and
	/// "live_" plus the encoded video id; for example, channel 5 gives "20140667.manual.5.live_"
	/// followed by the encoding. The spm is the page code plus ".live.hori" and the card position.
	/// </summary>
	internal static void OnLiveCardButtonClick(String pageKey, String cardKey,int cardPostion)
	{

		int channel_id = GalnetixDataManager.currentActiveCategory.data.CategoryId;
		String vid = GalnetixDataManager.currentActiveCategory.data.videoID;
		
		String pagename = TryGetPageName (pageKey); 
		String buttonname = TryGetButtonName(cardKey) + cardPostion; 
		string value1="manual";
		string value2="live_"+CommonUtils.MD5Encrypt(vid);
		string value3="20140667."+value1+"."+channel_id+"."+value2;
		string spmCnt = TryGetSpm (pageKey) + ".live.hori" + cardPostion;

		page_scm = value3;
		page_url = spmCnt;

		Dictionary<string,string> customArgs=new Dictionary<string, string>(); 
		customArgs.Add ("spm", page_url);
		customArgs.Add ("scm", page_scm); 
		OnControlHitEvent (pagename, buttonname, customArgs); 

        UpdateNextPageProperty();
	}

	/// <summary>
	/// Same flow as the live card, but the video part of the scm is prefixed "show_" and the spm
	/// and button name also carry the tab position: tab 2 and card 4 with "Click_tab" and
	/// "Click_video_card" give the spm suffix ".tab2.hori4" and the button name "tab2_hori4".
	/// </summary>
	internal static void OnCinemaCardButtonClick(String pageKey, String tabKey, int tabPositon, String cardKey,int cardPostion)
	{
		int channel_id = GalnetixDataManager.currentActiveCategory.data.CategoryId;
		String vid = GalnetixDataManager.currentActiveCategory.data.videoID;
		
		String pagename = TryGetPageName (pageKey); 
		String buttonname = TryGetButtonName(tabKey) + tabPositon + "_"+ TryGetButtonName(cardKey) + cardPostion; 
		string value1="manual";
		string value2="show_"+CommonUtils.MD5Encrypt(vid);
		string value3="20140667."+value1+"."+channel_id+"."+value2;
		string spmCnt = TryGetSpm (pageKey) + ".tab" + tabPositon + ".hori" + cardPostion; 

		page_scm = value3;
		page_url = spmCnt;

		Dictionary<string,string> customArgs=new Dictionary<string, string>(); 
		customArgs.Add ("spm", page_url);
		customArgs.Add ("scm", page_scm); 
		OnControlHitEvent (pagename, buttonname, customArgs); 
        
        UpdateNextPageProperty();
	}

	/// <summary>
	/// Like the cinema card, with two choices: a redisId from 45 to 49 inclusive marks the scm
	/// "recmd" instead of "manual", and one specific item name switches the scm part to "show_"
	/// plus the encoded show id instead of "video_" plus the encoded video id.
	/// </summary>
	internal static void On360CardButtonClick(String pageKey, String tabKey,int tabPositon, String cardKey,int cardPostion)
	{
		int channel_id = GalnetixDataManager.currentActiveCategory.data.CategoryId;
		int redisId = GalnetixDataManager.currentActiveCategory.data.data.redisId;
		string name = GalnetixDataManager.currentActiveCategory.data.data.name;
		String show_id = GalnetixDataManager.currentActiveCategory.data.data.id;
		String vid = GalnetixDataManager.currentActiveCategory.data.videoID;
		
		String pagename = TryGetPageName (pageKey); 
		String buttonname = TryGetButtonName(tabKey) + tabPositon + "_"+ TryGetButtonName(cardKey) + cardPostion; 
		string value1="manual";
		if(redisId >= 45 && redisId <= 49)
		value1 = "recmd";

		// A null name ends the call here, after the category reads but before page_url, page_scm
		// or any event is touched.
		if(name==null)return;
		string value2;
		if(name.Equals("十分钟精彩"))
		value2="show_"+CommonUtils.MD5Encrypt(show_id);
		else
		value2="video_"+CommonUtils.MD5Encrypt(vid);
		
		
		string value3="20140667."+value1+"."+channel_id+"."+value2;
		string spmCnt = TryGetSpm (pageKey) + ".tab" + tabPositon + ".hori" + cardPostion; 
		
		page_scm = value3;
		page_url = spmCnt;
		
		Dictionary<string,string> customArgs=new Dictionary<string, string>(); 
		customArgs.Add ("spm", page_url);
		customArgs.Add ("scm", page_scm);
		
		OnControlHitEvent (pagename, buttonname, customArgs);

        UpdateNextPageProperty();
	}

	/// <summary>
	/// The button name is the control name plus the position, and it is reused in the spm:
	/// "Click_local_card" at position 4 gives "hori4" and the spm is the page code plus
	/// ".local.hori4". page_scm is nulled, so the next-page update carries no scm.
	/// </summary>
	internal static void OnLocalCardButtonClick(String pageKey, String buttonKey, int cardPostion)
	{
		String pagename = TryGetPageName (pageKey);
		String buttonname = TryGetButtonName (buttonKey) + cardPostion;
		String spmCnt = TryGetSpm (pageKey) + ".local." + buttonname; 
		Dictionary<string,string> customArgs=new Dictionary<string, string>();
		customArgs.Add ("spm", spmCnt);
		page_scm = null;
		page_url = spmCnt;
		OnControlHitEvent (pagename, buttonname, customArgs);

        UpdateNextPageProperty();
	}

    /// <summary>
    /// Sends page_url as "spm-url" and page_scm as "scm", leaving out either one when it is null or
    /// empty, then empties page_scm but keeps page_url. Example: a live card click sends both; a
    /// later navigation click sends only its new spm-url, because the scm was already cleared.
    /// </summary>
    internal static void UpdateNextPageProperty()
    {
        Dictionary<string, string> customArgs = new Dictionary<string, string>();
        if (!string.IsNullOrEmpty(page_url))
        {
            customArgs.Add("spm-url", page_url);
        }
        if (!string.IsNullOrEmpty(page_scm))
        {
            customArgs.Add("scm", page_scm);
        }
        OnUpdateNextPagePV(customArgs);
        page_scm = string.Empty;
    }
	
	
	static void OnPageAppear()
	{
		UtAnalystic.UT.onPageAppear();
	}
	
	public static void OnPageAppear(String pageName)
	{
		UtAnalystic.UT.onPageAppear(pageName);
	}
	
	public static void OnUpdatePageName(String pageName)
	{
		UtAnalystic.UT.onUpdatePageName(pageName);
	}
	
	public static void OnSkipPage()
	{
		UtAnalystic.UT.onSkipPage();
	}
	public static void OnPageAppearDonotSkip(String pageName)
	{
		UtAnalystic.UT.onPageAppearDonotSkip(pageName);
	}
	
	public static void OnPageAppearDonotSkip(String pageName,Dictionary<string,string> dicArgs)
	{
		UtAnalystic.UT.onPageAppearDonotSkip(pageName,dicArgs);
	}
	
	public static void OnControlHitEvent(String pageName,String buttonName)
	{
		UtAnalystic.UT.onControlHitEvent(pageName,buttonName);
	}
	
	public static void OnControlHitEvent(String pageName,String buttonName,Dictionary<string,string> dicArgs)
	{
		UtAnalystic.UT.onControlHitEvent(pageName,buttonName,dicArgs);
	}
	
	public static void OnControlHitEventCustom(String pageName, String eventName,String spm , long duration,Dictionary<string,string> dicArgs)
	{
		UtAnalystic.UT.onControlHitEventCustom(pageName, eventName,spm,duration,dicArgs);
	}

	public static void OnUpdatePagePV(String pagekey, String spmCnt)
	{
		UtAnalystic.UT.onUpdatePagePV(pagekey, spmCnt);
	}
	
	public static void OnUpdatePagePV(Dictionary<string,string> dicArgs)
	{
		UtAnalystic.UT.onUpdatePagePV(dicArgs);
	}
	
	public static void OnUpdateNextPagePV(Dictionary<string,string> dicArgs)
	{
		UtAnalystic.UT.onUpdateNextPagePV(dicArgs);
	}
	
	public static void OnActionPlayStart(String aPage, String aArg1, String aArg2,String aArg3,Dictionary<string,string> dicArgs)
	{
		UtAnalystic.UT.onActionPlayStart(aPage, aArg1, aArg2, aArg3, dicArgs);
	}
	
	public static void OnActionPlayEnd(String aPage, String aArg1, String aArg2,String aArg3,Dictionary<string,string> dicArgs)
	{
		UtAnalystic.UT.onActionPlayEnd(aPage, aArg1, aArg2, aArg3,dicArgs);
	}
	
	public static void onActionExpose(String aPage, String aArg1, String aArg2,String aArg3,Dictionary<string,string> dicArgs)
	{
		UtAnalystic.UT.onActionExpose(aPage, aArg1, aArg2, aArg3,dicArgs);
	}

	internal static void UpdatePagePV(String pagecnt)
	{
		String spmCnt=TryGetSpm(pagecnt);
		Dictionary<string, string> customArgs=new Dictionary<string, string>(); 
		customArgs.Add ("spm-cnt", spmCnt);
		
		OnUpdatePagePV (customArgs);
	}

	/// <summary>
	/// Chooses the play page from the category flags, checked in order so that the first true flag
	/// wins; with both usePano360Category and useLocalCategory set, for instance, the 360 play page
	/// is used. The chosen page key is sent as a page appear that is not skipped.
	/// </summary>
	internal static void onPlayPageAppear()
	{
		string pageKey = string.Empty;
		string spmCnt = string.Empty;

		if(GalnetixDataManager.usePano360Category)
		{
			pageKey = "page_youkuvrpro360play";
			spmCnt = "a2h4x.9517619";
		}
		else if(GalnetixDataManager.useLocalCategory)
		{
			pageKey = "page_youkuvrprolocalplay";
			spmCnt = "a2h4x.9517717";
		}
		else if (GalnetixDataManager.useLiveCategory)
		{
            // Without current live data, nothing is reported.
            if (GalnetixDataManager.currentLiveCategory == null || GalnetixDataManager.currentLiveCategory.data == null)
                return;

            // Only liveStatus 0, 1 and 3 have a page; any other status leaves pageKey empty, and
            // the method returns below.
            int layout = GalnetixDataManager.currentLiveCategory.data.liveStatus;
            Debug.Log("    ================    " + GalnetixDataManager.currentLiveCategory.data.type);
            if (layout == 0)
            {
                pageKey = "page_youkuvrproliveplay1";
                spmCnt = "a2h4x.9517683";                
            }
            else if (layout == 1)
            {
                pageKey = "page_youkuvrproliveplay2";
                spmCnt = "a2h4x.9517693";
            }
            else if (layout == 3)
            {
                pageKey = "page_youkuvrproliveplay3";
                spmCnt = "a2h4x.9517703";
            }
		}
		else if(GalnetixDataManager.useCinemaCategory)
		{
			pageKey = "page_youkuvrpromovieplay";
			spmCnt = "a2h4x.9517632";
		}
        else if (GalnetixDataManager.useMovieLibraryCategory)
        {
            var movieLibraryCategory = GalnetixDataManager.currentMovieLibraryCategory;
            if (movieLibraryCategory == null || movieLibraryCategory.data == null)
                return;

            // Two category ids share the movie library page; an unknown id leaves no page, so
            // nothing is sent.
            switch (movieLibraryCategory.data.CategoryId)
            {
                case 2007000074:
                pageKey = "page_youkuvrprolibrary";
                spmCnt = "a2h4x.9529039";
                break;        
                case 2007000075:
                pageKey = "page_youkuvrprolibrary";
                spmCnt = "a2h4x.9529039";
                break;
                case 2007000069:
                pageKey = "page_youkuvrprodramalibrary";
                spmCnt = "a2h4x.9529073";
                break;
                case 2007000071:
                pageKey = "page_youkuvrproshowlibrary";
                spmCnt = "a2h4x.9529173";
                break;
                case 2007000070:
                pageKey = "page_youkuvrprocomiclibrary";
                spmCnt = "a2h4x.9529220";
                break;
                default:
                pageKey = null;
                break;
            }
        }
		else if(GalnetixDataManager.useHistoryCategory)
		{
			pageKey = "page_youkuvrprohistory";
			spmCnt = "a2h4x.9517594";
		}
		else if(GalnetixDataManager.useAlbumCategory && GalnetixDataManager.useTabCinema)
		{
			pageKey = "page_youkuvrpromovieplay";
			spmCnt = "a2h4x.9517632";
		}
		
		if(String.IsNullOrEmpty(pageKey))
		{
			return;
		}
		OnPageAppearDonotSkip(pageKey);
		
	}
	
	/// <summary>
	/// Follows the same flag order as onPlayPageAppear, but the spmCnt it chooses decides whether
	/// anything is sent; the result is a page PV with "spm-cnt" and, when set, "vv_id".
	/// </summary>
	internal static void onPlayPageDisAppear()
	{
		string pageKey = string.Empty;
		string spmCnt = string.Empty;
		
		if(GalnetixDataManager.usePano360Category)
		{
			pageKey = "page_youkuvrpro360play";
			spmCnt = "a2h4x.9517619";
		}
		else if(GalnetixDataManager.useLocalCategory)
		{
			pageKey = "page_youkuvrprolocalplay";
			spmCnt = "a2h4x.9517717";
		}
		else if (GalnetixDataManager.useLiveCategory)
        {
            if (GalnetixDataManager.currentLiveCategory == null || GalnetixDataManager.currentLiveCategory.data == null)
                return;

            // Unknown liveStatus values leave spmCnt empty, so nothing is sent.
            int layout = GalnetixDataManager.currentLiveCategory.data.liveStatus;
            if (layout == 0)
            {
                pageKey = "page_youkuvrprolocalplay1";
                spmCnt = "a2h4x.9517683";
            }
            else if (layout == 1)
            {
                pageKey = "page_youkuvrprolocalplay2";
                spmCnt = "a2h4x.9517693";
            }
            else if (layout == 3)
            {
                pageKey = "page_youkuvrprolocalplay3";
                spmCnt = "a2h4x.9517703";
            }
        }
		else if(GalnetixDataManager.useCinemaCategory)
		{
			pageKey = "page_youkuvrpromovieplay";
			spmCnt = "a2h4x.9517632";
		}
        else if (GalnetixDataManager.useMovieLibraryCategory)
        {
            var movieLibraryCategory = GalnetixDataManager.currentMovieLibraryCategory;
            if (movieLibraryCategory == null || movieLibraryCategory.data == null)
                return;

            // In the default case spmCnt stays empty, and that is what ends the call below.
            switch (movieLibraryCategory.data.CategoryId)
            {
                case 2007000074:
                pageKey = "page_youkuvrprolibrary";
                spmCnt = "a2h4x.9529039";
                break;
                case 2007000075:
                pageKey = "page_youkuvrprolibrary";
                spmCnt = "a2h4x.9529039";
                break;
                case 2007000069:
                pageKey = "page_youkuvrprodramalibrary";
                spmCnt = "a2h4x.9529073";
                break;
                case 2007000071:
                pageKey = "page_youkuvrproshowlibrary";
                spmCnt = "a2h4x.9529173";
                break;
                case 2007000070:
                pageKey = "page_youkuvrprocomiclibrary";
                spmCnt = "a2h4x.9529220";
                break;
                default:
                pageKey = null;
                break;
            }
        }
		else if(GalnetixDataManager.useHistoryCategory)
		{
			pageKey = "page_youkuvrprohistory";
			spmCnt = "a2h4x.9517594";
			// Cleared before the vv_id check below, so history pages never carry one.
			vv_id = null;
		}
		else if(GalnetixDataManager.useAlbumCategory)
		{
			// Without useTabCinema, the album branch sets nothing and the call ends.
			if(GalnetixDataManager.useTabCinema)
			{
				pageKey = "page_youkuvrpromovieplay";
				spmCnt = "a2h4x.9517632";
			}
		}
		else
		{
			spmCnt = null;
		}
				
		if(String.IsNullOrEmpty(spmCnt))
		{
			return;
		}
		
		Dictionary<string,string> customArgs=new Dictionary<string, string>(); 
		customArgs.Add ("spm-cnt", spmCnt);

		if(!String.IsNullOrEmpty(vv_id))
		{
			customArgs.Add("vv_id",vv_id);
		}
		
		OnUpdatePagePV(customArgs); 
		// Cleared after each send so that a vv_id goes out with at most one page PV; the early
		// returns above keep it for the next call.
		vv_id = string.Empty;
		
	}

	/// <summary>
	/// These counter, alarm and stat wrappers pass their arguments unchanged to the matching
	/// UtAnalystic.UT calls.
	/// </summary>
	internal static void OnCommitCounter(String module,String monitorPoint,String value)
	{
	    UtAnalystic.UT.onCommitCounter(module,monitorPoint,value);
	}

	internal static void OnCommitCounter(String module,String monitorPoint,String arg,String value)
	{
		UtAnalystic.UT.onCommitCounter(module,monitorPoint,arg,value);
	}

	internal static void OnCommitWarningSuccess(String module,String monitorPoint)
	{
		UtAnalystic.UT.onCommitWarningSuccess(module,monitorPoint);
	}

	internal static void OnCommitWarningSuccess(String module,String monitorPoint,String arg)
	{
		UtAnalystic.UT.onCommitWarningSuccess(module,monitorPoint,arg);
	}

	internal static void OnCommitWarningFail(String module,String monitorPoint,String errorCode,String errorMsg)
	{
		UtAnalystic.UT.onCommitWarningFail(module,monitorPoint,errorCode,errorMsg);
	}
	
	public static void OnCommitWarningFail(String module, String monitorPoint,String arg,String errorCode,String errorMsg)
	{
		UtAnalystic.UT.onCommitWarningFail(module,monitorPoint,arg,errorCode,errorMsg);
	}

	internal static void commitStat(String module,String monitorPoint,Dictionary<string,string>dimensionValues, Dictionary<string,double> measureValues)
	{
		UtAnalystic.UT.onCommitStat(module,monitorPoint,dimensionValues,measureValues);
	}
	
	internal static void commitStat(String module,String monitorPoint,Dictionary<string,string>dimensionValues, double value)
	{
		UtAnalystic.UT.onCommitStat(module,monitorPoint,dimensionValues,value);
	}
	
	internal static void commitStat(String module,String monitorPoint,double value )
	{
		UtAnalystic.UT.onCommitStat(module,monitorPoint,value);
	}
	
	internal static string TryGetSpm(string key)
	{
		string result = "0.0.0.0";
		if (!string.IsNullOrEmpty(key) && spmArgs.ContainsKey(key))
		{
			spmArgs.TryGetValue(key, out result);
		}
		return result;
	}

	/// <summary>
	/// Returns an empty string for an unknown key; a null key throws, because
	/// Dictionary.ContainsKey rejects null.
	/// </summary>
	internal static string TryGetPageName(string key)
	{
		string result = string.Empty;
		if (pageName.ContainsKey(key))
		{
            pageName.TryGetValue(key, out result);
        }
        return result;
	}

    /// <summary>
    /// Falls back to "args1" for pages without an exposure zone.
    /// </summary>
    internal static string TryGetExposeZone(string key)
    {
        string result = "args1";
        if (ExposureArgs.ContainsKey(key))
        {
            ExposureArgs.TryGetValue(key, out result);
        }
        return result;
    }

	/// <summary>
	/// Returns an empty string for an unknown key, so the concatenated names simply lose that
	/// segment; a null key throws in ContainsKey.
	/// </summary>
	internal static string TryGetButtonName(string key)
	{
		string result = string.Empty;
		if (buttonName.ContainsKey(key)) 
		{
			buttonName.TryGetValue (key, out result);		
		}
		return result;
	}

	
	
	/// <summary>
	/// Produces a check value from the values alone: they are sorted ordinally, joined with no
	/// separator and passed to CommonUtils.MD5Encrypt. Neither the keys nor their insertion order
	/// affect it; for example, the values "b", "a" and "c" join to "abc".
	/// </summary>
	private static string ComputeGtk(Dictionary<string,string> dicArgs)
	{
		StringBuilder gtkSb = new StringBuilder();
		
		List<string> values = new List<string>();
		foreach (string key in dicArgs.Keys)
		{
			values.Add(dicArgs[key]);
		}
		
		values.Sort(delegate (string x, string y) {
		              {
		                  int compareResult = string.CompareOrdinal(x, y);
		                  if (compareResult != 0)
		                  {
		                      return compareResult;
		                  }
		                  int xLength = x.Length;
		                  int yLength = y.Length;
		                  return xLength - yLength;
		              }
		          });
		
		foreach (string value in values)
		{
			gtkSb.Append(value);
		}
		
		return CommonUtils.MD5Encrypt(gtkSb.ToString());
	}
	
	/// <summary>
	/// Stores the video size as width, "x", height, so 1920 by 1080 gives "1920x1080";
	/// LorsaNexManager.movieCtrl must be set.
	/// </summary>
	private static void SetResolution()
	{
		int width = LorsaNexManager.movieCtrl.GetVideoWidth();
		int height = LorsaNexManager.movieCtrl.GetVideoHeight();
		resolutionString =string.Format("{0}x{1}",width,height);
	}
	
	/// <summary>
	/// Carrier data maps to "4G", a local area network to "wifi", and every other state to
	/// "NotReachable".
	/// </summary>
	public static void SetNetWorkType()
	{
		if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
		
		{
			networktype = "4G";
		}
		else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
		{
			networktype = "wifi";
		}
		else if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			networktype = "NotReachable";
		}
		else	
		{
			networktype = "NotReachable";
		}
	}
	
	public static void SetQuitTime()
	{
		quitTime = CommonUtils.currentUnixTimeNumber ();
	}

	//退出时间戳
	public static void SetQuitPoint()
	{

		// Integer division truncates: a seek position of 65432 gives 65.
		quitPoint = LorsaNexManager.movieCtrl.GetSeekPosition() / 1000;
	}
	
	/// <summary>
	/// Uses its parameters, not the static fields with the same names, so callers must pass every
	/// value. A transcodingType of 0 and a null resolution are left out, but an empty resolution is
	/// still sent.
	/// </summary>
	private static void GeneratePlayEndEvent(string vid,int transcodingType,string movieFrom, string btnName,string networktype,int enterTime,int startTime,int quitTime,int quitPoint,string resolutionString,System.Object p1,System.Object p2)
    {
        Dictionary<string, string> customerArgs = new Dictionary<string, string>();
        customerArgs.Add("guid", GalnetixUserManager.Instance.guid);
        customerArgs.Add("platform", GlobalConfig.Platform);
        customerArgs.Add("clientverion", GlobalConfig.ClientVersion);
        customerArgs.Add("device", SystemInfo.deviceModel);
        customerArgs.Add("videoID", vid);
        customerArgs.Add("userID", GalnetixUserManager.Instance.userId);
        if (transcodingType != 0)
        customerArgs.Add("transcodingType",transcodingType + "");
        customerArgs.Add("networkType", networktype);
        customerArgs.Add("enterTime", enterTime + "");
        customerArgs.Add("startTime", startTime + "");
        customerArgs.Add("quitTime", quitTime + "");
        customerArgs.Add("quitPoint", quitPoint + "");
        if (resolutionString != null)
        customerArgs.Add("resolution", resolutionString);
        // gtk is computed from the values added so far and is then appended, so it never covers
        // itself; any field added after this line would be left out of the check value.
        customerArgs.Add("gtk", ComputeGtk(customerArgs));

        // The source and the button name fill the page and the first argument, and the video id
        // fills the second.
        OnActionPlayEnd(movieFrom, btnName, vid, null, customerArgs);
    }
	
	/// <summary>
	/// Clears only enter time, start time and resolution; quit time, quit point and network type
	/// keep their last values.
	/// </summary>
	private static void ResetProPlayLogData()
	{
		enterTime = 0;
		startTime = 0;
		resolutionString = string.Empty;
	}
	

}
