/*
 * Sends content requests through HttpAPIManager and turns each encrypted reply into typed objects
 * for the caller. Each public Load or Get method picks an endpoint, forwards its ids and paging
 * values, and hands the raw reply to one of the private Success handlers. The handler chosen
 * decides what the callback gets: list endpoints yield a whole ResultContents, while category
 * endpoints yield only its contents list. Every handler runs DesDecryptFromServer before parsing
 * with LitJson. The only shared state is the stored callback used by the VV request; the other
 * requests capture their callback in a closure, so overlapping calls stay independent.
 */
using System;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// Thin wrapper over HttpAPIManager. Every response is decrypted and then parsed. Callbacks fire
/// only when code is 1 and result is non-null; otherwise the error is logged and the callback is
/// never called. A null errorcb falls back to the logging handler.
/// </summary>
public class CgiManager : SingletonMono<CgiManager>
{

    /// <summary>
    /// Receives result.contents from SuccessGetCategories; the category, giant-screen and bullet
    /// requests use this type.
    /// </summary>
    public delegate void CallbackGetCategories(List<ContentItemVO> categories);

    /// <summary>
    /// Matches SuccessGetRecommend, which passes the parsed recommend result list through
    /// unchanged.
    /// </summary>
    public delegate void CallbackGetRecommendCategory(List<RecommendItemVO> categories);

    /// <summary>
    /// Receives the whole parsed ResultContents; both SuccessGetVideos and SuccessGetVideosByVv
    /// invoke this type.
    /// </summary>
    public delegate void CallbackGetVideosOfCategory(ResultContents result);

    /// <summary>
    /// Filled by SuccessGetConfigJson once it has unwrapped the result field.
    /// </summary>
    public delegate void CallbackGetConfigJson(ConfigInfo configInfo);

    /// <summary>
    /// Filled by SuccessGetMovielibraryCat with the parsed screening-condition list.
    /// </summary>
    public delegate void CallbackGetQueryConditions(List<ResultContentsMovieLibrary> result);

    /// <summary>
    /// Written by LoadVideoDataByVV and read by SuccessGetVideosByVv when the reply arrives. It is
    /// never reset, so it keeps the last callback after the reply.
    /// </summary>
    private CallbackGetVideosOfCategory CallbackGetVideosByVv;

    /// <summary>
    /// The request uses a fixed page 1 and size 20; the trailing 0 is passed as given.
    /// </summary>
    public void LoadCategoryData(CallbackGetCategories callback, OnRequestError errorcb = null)
    {
        // With a null errorcb, this request falls back to ErrorGetCategories rather than
        // ErrorGetVideos.
        HttpAPIManager.GetLockers(string.Empty, (data) =>
        {
            // The closure captures this call's callback, so each caller gets its own reply. The
            // handler passes on only result.contents, not the rest of ResultContents.
            SuccessGetCategories(data, callback);
        }, errorcb == null ? new OnRequestError(ErrorGetCategories) : errorcb, 1, 20, 0);
    }

	/// <summary>
	/// Unlike LoadCategoryData, the reply goes through SuccessGetVideos, so the caller gets the
	/// whole ResultContents. pn and pl are forwarded as page and page size, 1 and 4 by default.
	/// </summary>
	public void LoadCategoryDataOld(CallbackGetVideosOfCategory callback, OnRequestError errorcb = null, int pn = 1, int pl = 4)
	{
		// The empty string, 6 and true are passed to GetCategories unchanged.
		HttpAPIManager.GetCategories(string.Empty, 6, true, (data) =>
			{
				SuccessGetVideos(data, callback);
			}, errorcb == null ? new OnRequestError(ErrorGetCategories) : errorcb, pn , pl);
	}


    /// <summary>
    /// The page is fixed at 1 with 4 items. LoadVideoDataByPage makes the same request with a
    /// caller-chosen page.
    /// </summary>
    public void LoadVideoData(int categoryID, 
                              CallbackGetVideosOfCategory callback, OnRequestError errorcb = null)
    {
        HttpAPIManager.GetLockerContents(categoryID, (data) =>
           {
               SuccessGetVideos(data, callback);
           }, errorcb == null ? new OnRequestError(ErrorGetVideos) : errorcb, 1, 4);
    }

    /// <summary>
    /// 从CMS获取内容列表，,新接口
    /// </summary>
    /// <param name="categoryID"></param>
    /// <param name="callback"></param>
    /// <param name="errorcb"></param>
    /// <param name="page"></param>
    /// <param name="count"></param>
    public void LoadVideoDataByCMS(int categoryID,
                              CallbackGetVideosOfCategory callback, OnRequestError errorcb = null , int page = 1, int count = 4)
    {
        // Calls GetVideosOfCategory, whereas LoadVideoData and LoadVideoDataByPage call
        // GetLockerContents; all three parse the reply the same way.
        HttpAPIManager.GetVideosOfCategory(categoryID, (data) =>
        {
            SuccessGetVideos(data, callback);
        }, errorcb == null ? new OnRequestError(ErrorGetVideos) : errorcb, page, count);
    }



    /// <summary>
    /// 从CMS获取内容列表，新接口
    /// </summary>
    /// <param name="page"></param>
    /// <param name="count"></param>
    public void LoadVideoDataByPage(int categoryID,
                              CallbackGetVideosOfCategory callback, OnRequestError errorcb = null, int page = 1, int count = 4)
    {
        HttpAPIManager.GetLockerContents(categoryID, (data) =>
        {
            SuccessGetVideos(data, callback);
        }, errorcb == null ? new OnRequestError(ErrorGetVideos) : errorcb, page, count);
    }

    /// <summary>
    /// 从CMS获取最近浏览列表，新接口
    /// </summary>
    /// <param name="page"></param>
    /// <param name="count"></param>
    public void LoadHistoryDataByPage(CallbackGetVideosOfCategory callback, OnRequestError errorcb = null, int page = 1, int count = 4)
    {
        // No id is sent here; only page and count reach GetHistoryListNew.
        HttpAPIManager.GetHistoryListNew((data) =>
        {
            SuccessGetVideos(data, callback);
        }, errorcb == null ? new OnRequestError(ErrorGetVideos) : errorcb, 
        
        page, count);
    }


    /// <summary>
    /// 从CMS获取更多推荐，新接口
    /// </summary>
    /// <param name="page"></param>
    /// <param name="count"></param>
    public void LoadRecommendSeriesByPage(int channelId, int moduleId, CallbackGetVideosOfCategory callback, OnRequestError errorcb = null, int page = 1, int count = 4)
    {
        // channelId and moduleId go ahead of the handlers, in that order.
        HttpAPIManager.GetRecommendListForSeries(channelId, moduleId, (data) =>
        {
            SuccessGetVideos(data, callback);
        }, errorcb == null ? new OnRequestError(ErrorGetVideos) : errorcb, page, count);
    }


    /// <summary>
    /// 从CMS获取普通视频的更多推荐，新接口
    /// </summary>
    /// <param name="page"></param>
    /// <param name="count"></param>
    public void LoadRecommendCommonVideoByPage(int channelId, string videoID, CallbackGetVideosOfCategory callback, OnRequestError errorcb = null, int page = 1, int count = 4)
    {
        // The video id is a string, while the channel id stays an int.
        HttpAPIManager.GetRecommendListForCommonVideo(channelId, videoID, (data) =>
        {
            SuccessGetVideos(data, callback);
        }, errorcb == null ? new OnRequestError(ErrorGetVideos) : errorcb, page, count);
    }

    /// <summary>
    /// 从CMS获取电影库视频的更多推荐，新接口
    /// </summary>
    /// <param name="page"></param>
    /// <param name="count"></param>
    public void LoadRecommendLibraryByPage(int categoryID, string showId, CallbackGetVideosOfCategory callback, OnRequestError errorcb = null, int page = 1, int count = 4)
    {
        // Takes a category id and a show id string, where the common-video variant takes a channel
        // id and a video id.
        HttpAPIManager.GetRecommendListForMovieLibrary(categoryID, showId, (data) =>
        {
            SuccessGetVideos(data, callback);
        }, errorcb == null ? new OnRequestError(ErrorGetVideos) : errorcb, page, count);
    }

	/// <summary>
	/// Makes the same request as LoadTidbitsSeriesByPage.
	/// </summary>
	public void LoadWonderfulClipsByPage(int categoryID, CallbackGetVideosOfCategory callback, OnRequestError errorcb = null, int page = 1, int count = 4)
    {
        HttpAPIManager.GetTidbitsListForSeries(categoryID, (data) =>
        {
            SuccessGetVideos(data, callback);
        }, errorcb == null ? new OnRequestError(ErrorGetVideos) : errorcb, page, count);
    }


    public void LoadTidbitsSeriesByPage(int categoryID, CallbackGetVideosOfCategory callback, OnRequestError errorcb = null, int page = 1, int count = 4)
    {
        HttpAPIManager.GetTidbitsListForSeries(categoryID, (data) =>
        {
            SuccessGetVideos(data, callback);
        }, errorcb == null ? new OnRequestError(ErrorGetVideos) : errorcb, page, count);
    }

    /// <summary>
    /// 从CMS获取电影库列表内容，新接口
    /// </summary>
    /// <param name="page"></param>
    /// <param name="count"></param>
    public void LoadVideoDataByMovieLibrary(string categoryID,
                              CallbackGetVideosOfCategory callback, OnRequestError errorcb = null, int page = 1, int count = 4)
    {
        // The category id is a string here, unlike the int ids of the other list loaders.
        HttpAPIManager.GetVideosOfMovieLibrary(categoryID, (data) =>
        {
            SuccessGetVideos(data, callback);
        }, errorcb == null ? new OnRequestError(ErrorGetVideos) : errorcb, page, count);
    }


    public void LoadMovieLibraryScreeningConditions(string category,
                              CallbackGetQueryConditions callback, OnRequestError errorcb = null, int page = 1, int count = 5)
    {
        // This reply has a different shape from the video lists, so it goes to
        // SuccessGetMovielibraryCat. Its default page size is 5.
        HttpAPIManager.GetMovieLibraryScreeningConditions(category, (data) =>
        {
            SuccessGetMovielibraryCat(data, callback);
        }, errorcb == null ? new OnRequestError(ErrorGetVideos) : errorcb, page, count);
    }

    /// <summary>
    /// Every filter is forwarded as the caller gives it. The default page size is 10.
    /// </summary>
    public void LoadMovieLibraryScreeningData(string category, string area, string genre,string age, string pay, string orderBy,
                              CallbackGetVideosOfCategory callback, OnRequestError errorcb = null, int page = 1, int count = 10)
    {
        // The six filters reach GetMovieLibraryScreeningData in declaration order, category first
        // and orderBy last.
        HttpAPIManager.GetMovieLibraryScreeningData(category, area, genre, age, pay, orderBy, (data) =>
        {
            SuccessGetVideos(data, callback);
        }, errorcb == null ? new OnRequestError(ErrorGetVideos) : errorcb, page, count);
    }



    /// <summary>
    /// No paging is sent, and a null errorcb falls back to ErrorGetVideos.
    /// </summary>
    public void GetJsonConfigData(CallbackGetConfigJson callback, OnRequestError errorcb = null)
    {
        HttpAPIManager.GetJsonConfig(
         (data) =>
         {
             SuccessGetConfigJson(data, callback);
         }, errorcb == null ? new OnRequestError(ErrorGetVideos) : errorcb);
    }



    /// <summary>
    /// 从CMS获取首页直播列表，新接口
    /// </summary>
    /// <param name="page"></param>
    /// <param name="count"></param>
    public void LoadLiveDataForHomeByPage(CallbackGetVideosOfCategory callback, OnRequestError errorcb = null, int page = 1, int count = 6)
    {
        // Both live loaders default to 6 items. This one calls GetLiveListForNewHome, while
        // LoadLiveDataByPaging calls GetLiveListPageHome.
        HttpAPIManager.GetLiveListForNewHome((data) =>
        {
            SuccessGetVideos(data, callback);
        }, errorcb == null ? new OnRequestError(ErrorGetVideos) : errorcb, page, count);
    }

    /// <summary>
    /// 直播分页接口，切页使用，注意接口使用频率
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="errorcb"></param>
    /// <param name="page"></param>
    /// <param name="count"></param>
    public void LoadLiveDataByPaging(CallbackGetVideosOfCategory callback, OnRequestError errorcb = null, int page = 1, int count = 6)
    {
        HttpAPIManager.GetLiveListPageHome((data) =>
        {
            SuccessGetVideos(data, callback);
        }, errorcb == null ? new OnRequestError(ErrorGetVideos) : errorcb, page, count);
    }

    /// <summary>
    /// The reply is parsed as categories, so the callback receives result.contents.
    /// </summary>
    public void LoadGiantScreenCatData(CallbackGetCategories callback, OnRequestError errorcb = null, int page = 1, int count = 5)
    {
        HttpAPIManager.GetGiantScreenListForNewHome((data) =>
        {
            SuccessGetCategories(data, callback);
        }, errorcb == null ? new OnRequestError(ErrorGetVideos) : errorcb, page, count);
    }


    /// <summary>
    /// The callback is stored in a field rather than captured. A second call before the first reply
    /// replaces it, and both replies then go to the latest callback.
    /// </summary>
    public void LoadVideoDataByVV(
                              CallbackGetVideosOfCategory callback, OnRequestError errorcb = null , int page = 1, int count = 20)
    {
        CallbackGetVideosByVv = callback;
        // The success handler is passed as a method group, not a closure, which is why the
        // callback has to live in a field.
        HttpAPIManager.GetVideosByVv(
                                     SuccessGetVideosByVv, errorcb == null ? new OnRequestError(ErrorGetVideos) : errorcb, page, count);
    }
    // 玩法落地页
    private void SuccessGetVideosByVv(string msg)
    {
        // The reply is parsed only after DesDecryptFromServer returns its plain text.
        msg = HttpAPIManager.DesDecryptFromServer (msg);

        HttpResponseWithResult<ResultContents> response = JsonMapper.ToObject<HttpResponseWithResult<ResultContents>>(msg);

        // All three checks must pass. A reply with code 0, or with code 1 but no result, is logged
        // and the stored callback is not called.
        if (response!=null && response.code == 1 && response.result!=null)
        {
            // The field is read when the reply arrives, so if the latest LoadVideoDataByVV call
            // passed null, the result is dropped.
            if (CallbackGetVideosByVv != null)
            {
                CallbackGetVideosByVv(response.result);
            }
        }
        else
        {
            UnityEngine.Debug.LogErrorFormat ("SuccessGetVideosByVv : response:{0} response.code:{1} response.result:{2}", response, response.code, response.result);
        }
    }
    // 普通落地页视频列表
    private void SuccessGetVideos(string msg, CallbackGetVideosOfCategory callback)
    {
        msg = HttpAPIManager.DesDecryptFromServer (msg);

        HttpResponseWithResult<ResultContents> response = JsonMapper.ToObject<HttpResponseWithResult<ResultContents>>(msg);

        if (response!=null && response.code == 1 && response.result!=null)
        {
            if (callback != null)
            {
                // The callback receives the ResultContents object itself, not just its contents
                // list.
                callback(response.result);
            }
        }
        else
        {
            UnityEngine.Debug.LogErrorFormat ("SuccessGetVideos : response:{0} response.code:{1} response.result:{2}", response, response.code, response.result);
        }
    }
		// config.json地址
    private void SuccessGetConfigJson(string msg, CallbackGetConfigJson callback)
    {
        msg = HttpAPIManager.DesDecryptFromServer (msg);


	        // Parsed into a generic JsonData tree rather than a typed response, because the result
	        // field is unpacked by hand below.
	        JsonData item = JsonMapper.ToObject(msg);

	        // Rejects anything that is not an object with both code and result keys, or whose code
	        // text is not "1". The IDictionary casts are how key presence is tested on JsonData.
	        // Comparing ToString() lets both a numeric 1 and the string "1" pass.
	        if (item == null || !item.IsObject
	            || !((System.Collections.IDictionary)item).Contains("code")
	            || !((System.Collections.IDictionary)item).Contains("result")
	            || item["code"] == null || item["code"].ToString() != "1"
	            || item["result"] == null)
	        {
	            UnityEngine.Debug.LogErrorFormat ("SuccessGetConfigJson : response:{0}", msg);
	            return;
	        }

	        // The result field carries the config as an escaped JSON string. For example, a result
	        // string {"a":1} comes back from ToJson wrapped in quotes with each inner quote
	        // escaped. Removing the backslashes leaves the quoted text, and the Substring then
	        // yields {"a":1}.
	        string str = item["result"].ToJson();
	        // Every backslash is removed, including any that belong to the config values
	        // themselves.
	        str = str.Replace("\\",string.Empty);

	        // Drops the first and last character, which are the quotes ToJson put around the
	        // string.
	        str = str.Substring(1,str.Length - 2);


			// If the parse yields null, the method returns without logging and without calling
			// back, unlike the earlier checks, which log.
			ConfigInfo result = JsonMapper.ToObject<ConfigInfo>(str);

				if(result != null)
				{
					if (callback != null)
					{
						callback(result);
					}
				}
				else
				{
				return;
				}


    }


    // 推荐字段字段
    private void SuccessGetRecommend(string msg, CallbackGetRecommendCategory callback)
    {
        msg = HttpAPIManager.DesDecryptFromServer (msg);

        // Parses into HttpResponseWithRecommend and passes its result whole to the callback. Its
        // failure log carries the SuccessGetVideos label.
        HttpResponseWithRecommend response = JsonMapper.ToObject<HttpResponseWithRecommend>(msg);

        if (response!=null && response.code == 1 && response.result != null)
        {
            if (callback != null)
            {
                callback(response.result);
            }
        }
        else
        {
            UnityEngine.Debug.LogErrorFormat ("SuccessGetVideos : response:{0} response.code:{1} response.result:{2}", response, response.code, response.result);
        }
    }
    // 栏目
    private void SuccessGetCategories(string msg, CallbackGetCategories callback)
    {
        msg = HttpAPIManager.DesDecryptFromServer (msg);

        // Uses the same response type as SuccessGetVideos; only the value handed to the callback
        // differs.
        HttpResponseWithResult<ResultContents> response = JsonMapper.ToObject<HttpResponseWithResult<ResultContents>>(msg);

        if (response!=null && response.code == 1 && response.result!=null)
        {
            if (callback != null)
            {
                callback(response.result.contents);
            }
        }
        else
        {
            UnityEngine.Debug.LogErrorFormat ("SuccessGetCategories : response:{0} response.code:{1} response.result:{2}", 
			                                  response , response.code , response.result);
        }
    }


    private void SuccessGetMovielibraryCat(string msg, CallbackGetQueryConditions callback)
    {
        msg = HttpAPIManager.DesDecryptFromServer (msg);

        // Parses into the movie-library response type. Its failure log reuses the
        // SuccessGetCategories label.
        HttpResponseWithResultMovieLibrary<ResultContentsMovieLibrary> response = JsonMapper.ToObject<HttpResponseWithResultMovieLibrary<ResultContentsMovieLibrary>>(msg);

        if (response != null && response.code == 1 && response.result != null)
        {
            if (callback != null)
            {
                callback(response.result);
            }
        }
        else
        {
            UnityEngine.Debug.LogErrorFormat("SuccessGetCategories : response:{0} response.code:{1} response.result:{2}",
                                              response, response.code, response.result);
        }
    }

    /// <summary>
    /// The default error handler for LoadCategoryData and LoadCategoryDataOld. It only logs, and
    /// the caller's callback is not called.
    /// </summary>
    private void ErrorGetCategories(string error)
    {
        UnityEngine.Debug.LogErrorFormat("ErrorGetCategories : {0}", error);
    }

    /// <summary>
    /// The default error handler for every other request when errorcb is null, including the config
    /// and VV requests.
    /// </summary>
    private void ErrorGetVideos(string error)
    {
        UnityEngine.Debug.LogErrorFormat("ErrorGetVideos : {0}", error);
    }

    /// <summary>
    /// Only GetBullets uses this handler.
    /// </summary>
    private void ErrorGetBullets(string error)
    {
        UnityEngine.Debug.LogErrorFormat("ErrorGetBullets : {0}", error);
    }

    /// <summary>
    /// The bullet reply is parsed as a category list. Failures always go to ErrorGetBullets.
    /// </summary>
    public void GetBullets(CallbackGetCategories callback, OnRequestError errorcb = null)
	{
		HttpAPIManager.GetBullets ((success) => {
			// Success goes through SuccessGetCategories, so the callback receives result.contents.
			SuccessGetCategories(success, callback);
		}, (error) => {
			// Logs the raw error text, and nothing reaches the caller, even when it passed its own
			// errorcb.
			ErrorGetBullets(error);
		});

	}
}
