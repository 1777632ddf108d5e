/*
 * Reads the Android launch intent of the current Unity activity and opens the requested video, or
 * the main tab when no video is requested. Execute reads the intent extras (localVideoPath, objId,
 * objType, boxId, boxType, episode) and picks one handler. DealLocalVideo handles a local file,
 * dealVideoType3 a live stream and dealVideoType1 a single video, while dealBoxType10 and dealBox
 * handle box content. The network handlers pass each server reply through
 * HttpAPIManager.DesDecryptFromServer before LitJson parses it, and they set the shared category
 * state in GalnetixDataManager before the player gets the item. The handlers finish alike: if
 * PagePlayVideo is already the top page they send RELOAD_VIDEO with the item, otherwise they open
 * PagePlayVideo with an intent carrying the item under "data"; a live stream that has not started
 * opens PageLivePreview instead. Most failures go to EnterAppWithLoadVideoFail.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using LorsaNex;
using UnityEngine;
using PMConstants = GalnetixNote;

namespace WelriRex
{
	//处理从Android端传来的intent
	public class HandleInitIntentCommand : SimpleCommand
	{
		/// <summary>
		/// Runs two chained asynchronous requests: it fetches the box by categoryId, then loads its
		/// CMS video list with seq and plays the first item returned. Each failure point (request
		/// error, null box, CMS error, empty list) ends in EnterAppWithLoadVideoFail.
		/// </summary>
		private void dealBox(string categoryId,string videoId,int seq){
			Debug.Log("用于拉取视频的categoryId,videoId,seq分别是："+categoryId + " "+videoId + " "+seq);
			HttpAPIManager.GetCategoryContentById(categoryId,
			                                      new OnRequestDone(msg=>{
				Debug.Log("拉取视频信息成功 : " +msg);
				                                      	// The raw reply goes through DesDecryptFromServer
				                                      	// before parsing; LitJson then maps it to
				                                      	// HttpResponseWithResult, whose result field holds
				                                      	// the box.
				                                      	msg = HttpAPIManager.DesDecryptFromServer(msg);
				                                      	var parseData = LitJson.JsonMapper.ToObject<HttpResponseWithResult<ContentItemVO>>(msg);
				                                      	ContentItemVO boxVO = parseData.result;
				                                      	if(boxVO == null){
				                                      		EnterAppWithLoadVideoFail();
				                                      		return;
				                                      	}
				                                      	Debug.Log("拉取到的视频vo是："+boxVO);

				                                      	// The same box is wrapped twice, as the cinema
				                                      	// category and as the album, and then album mode is
				                                      	// selected; the CMS call below reads its id from
				                                      	// currentActiveCategory only after
				                                      	// SetUseAlbumCategory has run.
				                                      	GalnetixDataManager.currentCinemaCategory = new CurrentCategoryInfo(boxVO);
				                                      	GalnetixDataManager.currentAlbum = new CurrentCategoryInfo(boxVO);
				                                      	GalnetixDataManager.SetUseAlbumCategory();
				                                      	Debug.Log("用于拉取cms的id是"+GalnetixDataManager.currentActiveCategory.data.CategoryId);
				                                      	SingletonMono<CgiManager>.Instance.LoadVideoDataByCMS(GalnetixDataManager.currentActiveCategory.data.CategoryId,detailResult =>{

				                                      		WelriRexIntent intent = new WelriRexIntent();

				                                      		// Only the first returned item is played; an empty
				                                      		// contents list counts as a failure.
				                                      		ContentItemVO vo = detailResult.contents.Count > 0 ? detailResult.contents[0] : null;

				                                      		Debug.Log("即将开始播放，视频vo是："+vo);

				                                      		if(vo != null){
				                                      			Debug.Log("即将播放的视频Id是:"+vo.videoID);
				                                      		}else{
				                                      			EnterAppWithLoadVideoFail();
				                                      			return;
				                                      		}

				                                      		// Every item opened from the intent gets
				                                      		// isFromNative set before it reaches the player.
				                                      		vo.data.isFromNative = true;
				                                      			                                      			
				                                      		intent.PutData("data",vo);
                            
                            
															// entryVideoId is set before the branch, so it holds
															// for both the reload and the new page.
															PagePlayVideo.entryVideoId = vo.videoID;
																
				                                      		// When the player is already on top, the item goes
				                                      		// out with RELOAD_VIDEO instead of a second
				                                      		// PagePlayVideo being opened.
				                                      		if(WelriRexPage.IsTopPage<PagePlayVideo>()){
				                                      			Debug.Log("当前正在播放页，走reload逻辑");
				                                      			SendNotification(PMConstants.RELOAD_VIDEO,vo);
				                                      		}else{
					
				                                      			WelriRexPage.ShowPage<PagePlayVideo>(intent);

																// REPORT_VODVV is sent only when a new player page
																// is opened, not on reload.
																SendNotification("REPORT_VODVV");

				                                      		}

				                                      	},errorMsg =>{
				                                      		Debug.Log("拉取cms信息失败了！");
				                                      		EnterAppWithLoadVideoFail();
				                                      	},seq,1);
				                                      	
				                                      }),
			                                      new OnRequestError(error =>{
				                                      	Debug.Log("拉取视频信息失败了！");
				                                      	EnterAppWithLoadVideoFail();
			                                      }));
		}



		/// <summary>
		/// Follows the same flow as dealBox but uses the movie-library endpoints, and the second
		/// request takes the incoming categoryId directly instead of reading currentActiveCategory.
		/// </summary>
		private void dealBoxType10(string categoryId,string videoId,int seq){
			HttpAPIManager.GetMovieLibraryContentById(categoryId,
				new OnRequestDone(msg=>{
					msg = HttpAPIManager.DesDecryptFromServer(msg);
					var parseData = LitJson.JsonMapper.ToObject<HttpResponseWithResult<ContentItemVO>>(msg);
					ContentItemVO boxVO = parseData.result;
					if(boxVO == null){
						EnterAppWithLoadVideoFail();
						return;
					}
					GalnetixDataManager.currentCinemaCategory = new CurrentCategoryInfo(boxVO);
					GalnetixDataManager.currentAlbum = new CurrentCategoryInfo(boxVO);
					GalnetixDataManager.SetUseAlbumCategory();
					
					SingletonMono<CgiManager>.Instance.LoadVideoDataByMovieLibrary(categoryId,detailResult =>{
						
						WelriRexIntent intent = new WelriRexIntent();
						
						// An empty list fails here, before contents[0] is read.
						if(detailResult.contents.Count == 0){
							EnterAppWithLoadVideoFail();
							return;
						}
						ContentItemVO vo = detailResult.contents[0];


						vo.data.isFromNative = true;
						intent.PutData("data",vo);


						PagePlayVideo.entryVideoId = vo.videoID;
						
						if(WelriRexPage.IsTopPage<PagePlayVideo>()){
							Debug.Log("当前正在播放页，走reload逻辑");
							SendNotification(PMConstants.RELOAD_VIDEO,vo);
						}else{
							
							WelriRexPage.ShowPage<PagePlayVideo>(intent);

							SendNotification("REPORT_VODVV");

						}
						
					},errorMsg =>{
						EnterAppWithLoadVideoFail();
					},seq,1);
				}),
				new OnRequestError(error =>{
					EnterAppWithLoadVideoFail();
				}));
		}


		/// <summary>
		/// Opens a live stream by video id. It switches to the live category before the request,
		/// parses the reply directly as a ContentItemVO (no result wrapper) and marks it isLive. If
		/// parsing gives null, nothing further happens.
		/// </summary>
		private void dealVideoType3(string videoId){
			GalnetixDataManager.SetUseLiveCategory();
			HttpAPIManager.GetLiveVideoDetail(videoId,
			                                  new OnRequestDone(msg=>{
				string detailResult = HttpAPIManager.DesDecryptFromServer(msg);
				                                  	var parseData = LitJson.JsonMapper.ToObject<ContentItemVO>(detailResult);
				                                  	if(parseData != null)
				                                  	{
				                                  		parseData.isLive = true;
				                                  		parseData.data.isFromNative = true;
				                                  		var intent = new WelriRexIntent();
				                                  		intent.PutData("data", parseData);
				                                  		// A stream that is not ready opens PageLivePreview
				                                  		// without setting entryVideoId or doing the reload
				                                  		// check; any other status takes the usual player
				                                  		// path.
				                                  		if(parseData.liveStatus == ContentItemVO.LIVE_NOT_READY)  //直播未开始
				                                  		{
				                                  			WelriRexPage.ShowPage<PageLivePreview>(intent);
				                                  		}
				                                  		else
				                                  		{
				                                  			PagePlayVideo.entryVideoId = parseData.videoID;
				                                  			if(WelriRexPage.IsTopPage<PagePlayVideo>()){
				                                  				Debug.Log("当前正在播放页，走reload逻辑");
				                                  				SendNotification(PMConstants.RELOAD_VIDEO,parseData);
				                                  			}else{
				                                  				WelriRexPage.ShowPage<PagePlayVideo>(intent);
				                                  				
				                                  				SendNotification("REPORT_VODVV");

				                                  			}
				                                  		}
				                                  		
				                                  	}

			                                  }),
			new OnRequestError(errorMsg =>{
				// On request error only the failure toast is shown; unlike the box handlers, this
				// path does not close the play scene or show the main tab.
				GalnetixToast.ShowDataFail();
			}));
		}


		/// <summary>
		/// 处理video_type 为1的视频
		/// </summary>
		/// <param name="categoryId">box的Id.</param>
		/// <param name="videoId">需要拉取的视频vid.(注意：非榄榄url中的字段，而是cms的source_video_id） </param>
		/// <param name="categoryType">Box类型(type,递归)</param>
		private void dealVideoType1(string categoryId,string videoId,int categoryType){


			Debug.Log("开始处理type1的视频：" + categoryId + "  "+ videoId);

			// Before any request, a stub box holding only type and data.id is built from the
			// intent values and installed as both the pano360 category and the album, and then
			// album mode is selected.
			ContentItemVO boxVO = new ContentItemVO();
			boxVO.type = categoryType;
			boxVO.data = new ContentData();
			boxVO.data.id = categoryId;
			                      	




			GalnetixDataManager.currentPano360Category = new CurrentCategoryInfo(boxVO);			
			GalnetixDataManager.currentAlbum = new CurrentCategoryInfo(boxVO);
			GalnetixDataManager.SetUseAlbumCategory();
			
			HttpAPIManager.GetVideoInfoById(videoId,
			                                new OnRequestDone(msg=>{
				Debug.Log("获取视频信息成功" );
				string decodeString = HttpAPIManager.DesDecryptFromServer(msg);
				var intent = new WelriRexIntent();

                // The try covers parsing and the field accesses: a LitJson error, a null result or
                // a null data all throw, and any exception goes to the failure path.
                try
                {
                    var result = LitJson.JsonMapper.ToObject<SingleVideoResult>(decodeString);
					ContentItemVO item = result.result;
					item.data.isFromNative = true;
					Debug.Log("数据开转化成功");
                    intent.PutData("data", item);
                }catch(Exception){
					Debug.Log("处理数据块失败了");
                    EnterAppWithLoadVideoFail();
                    return;
                }

				

				// The reload branch reads the item back out of the intent that was filled above.
				if(WelriRexPage.IsTopPage<PagePlayVideo>()){
					Debug.Log("当前正在播放页，走reload逻辑");
					SendNotification(PMConstants.RELOAD_VIDEO,intent.GetData("data"));
				}else{
					WelriRexPage.ShowPage<PagePlayVideo>(intent);

					SendNotification("REPORT_VODVV");

				}

			                                }),
			new OnRequestError(errorMsg =>{
				Debug.Log("获取视频信息失败了！" + videoId);
				GalnetixToast.ShowDataFail();
				EnterAppWithLoadVideoFail();

			}));
		} 
			
		

		/// <summary>
		/// Plays a file on the device. All the work is deferred through PerformActionWithDelay with
		/// a delay of 0.5, so this method returns at once and the play page opens later.
		/// </summary>
		private void DealLocalVideo (string path, string videoName)
		{

			Singleton<ScheduleHelper>.Instance.PerformActionWithDelay(()=>{
				GalnetixDataManager.currentLocalCategory = new CurrentCategoryInfo();
				GalnetixDataManager.SetUseLocalCategory();
				// Switches to the local category and requests the history card list with a fresh
				// lock id from LockManager before the player opens.
				SendNotification(PMConstants.LOAD_HISTORY_CARD_LIST,new CategoryListProxy.CategoryInfo(-500,1,LockManager.Instance.GenNextLoadCardListLockId()));

				ContentItemVO vo = new ContentItemVO();
				
				vo.data = new ContentData();
				// The item id is the MD5 of the path, so the same path always gives the same id.
				vo.data.id = CommonUtils.MD5Encrypt(path);
				vo.data.name = videoName;
				vo.data.localVideoInfo = new LocalVideoInfo();
				

				//从播放历史中查找当前视频，发现存在的话，根据播放历史中的参数进行播放，否则进行默认播放
				vo.data.localVideoInfo.videoName = videoName;
				vo.data.localVideoInfo.videoPath = path;
				vo.data.isFromNative = true;
				
				
				
				// Saved play parameters are read from PlayerPrefs as JSON under the key videoName,
				// not the path, so files with the same name share one entry; when nothing is
				// stored, the fixed defaults below are used.
				string localHistory = PlayerPrefs.GetString(videoName);
				
				LocalVideoPlayParameter localVideoPlayParameter = new LocalVideoPlayParameter();

				if(!String.IsNullOrEmpty(localHistory))
				{
					localVideoPlayParameter = LitJson.JsonMapper.ToObject<LocalVideoPlayParameter>(localHistory);
				}else{
					localVideoPlayParameter.rotateType = 0;

					localVideoPlayParameter.dimensionType = 1;
					localVideoPlayParameter.transcodingType = 3;
				}

				vo.data.rotateType = localVideoPlayParameter.rotateType;
				vo.data.dimensionType = localVideoPlayParameter.dimensionType;
				vo.data.transcodingType = localVideoPlayParameter.transcodingType;
				
				
				
				WelriRexIntent intent = new WelriRexIntent();

				intent.PutData("data",vo);

				PagePlayVideo.entryVideoId = vo.videoID;
				
				// Unlike the network handlers, this path sends no REPORT_VODVV.
				if(WelriRexPage.IsTopPage<PagePlayVideo>()){
					Debug.Log("当前正在播放页，走reload逻辑");
					SendNotification(PMConstants.RELOAD_VIDEO,vo);
				}else{
					WelriRexPage.ShowPage<PagePlayVideo>(intent);
				}

			},0.5f);


		}

        /// <summary>
        /// 跳转进入页面失败
        /// </summary>
        private void EnterAppWithLoadVideoFail() {

			// Shows the failure toast, leaves the play scene if it is open, and then returns to
			// the main tab; Execute repeats the last two steps without the toast when objId is
			// missing.
			GalnetixToast.ShowDataFail();

			if(LorsaNex.LorsaNexManager.PLAY_SCENE){
				WelriRexPage.ClosePlayScene();
			}
			ApplicationFacade.Instance.SendNotification(PMConstants.SHOW_MAIN_TAB);
        }
	

		/// <summary>
		/// Reads the intent of the activity that launched the Unity player and dispatches on its
		/// extras. The checks run in order: a non-empty localVideoPath takes precedence over
		/// everything, a missing objId then means only the main tab is shown, and the numeric
		/// extras are parsed last, where any non-numeric value aborts to the failure path.
		/// </summary>
		public override void Execute (INotification notification)
		{
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");       

			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
            AndroidJavaObject i = jo.Call<AndroidJavaObject>("getIntent");

			Debug.Log("当前的intent是"+i);
            
            // With no intent the command returns without changing pages.
            if (i == null)
				return;




			string localPath = i.Call<string>("getStringExtra","localVideoPath");

			//如果是本地视频的话打开对应的页面
			if(!String.IsNullOrEmpty(localPath)){
				
				string localName = i.Call<string>("getStringExtra","localVideoName");
				
				Debug.Log("播放的本地视频路径为："+localPath);
				Debug.Log("播放的本地视频名称为："+localName);
				
				DealLocalVideo(localPath,localName);
				return;
				
			}


			bool hasVideoId = i.Call<bool>("hasExtra", "objId");
           
            //如果没有请求参数的话打开主页
			if (!hasVideoId) {
				if(LorsaNex.LorsaNexManager.PLAY_SCENE){
					WelriRexPage.ClosePlayScene();
				}
				ApplicationFacade.Instance.SendNotification(PMConstants.SHOW_MAIN_TAB);

				return;
			}

            //视频ID
            string requestVideoId = i.Call<string>("getStringExtra", "objId");

			Debug.Log("从intent传来的videoId是："+requestVideoId);
			
			
			//父亲box 的type
			string firstCategoryType = i.Call<string>("getStringExtra", "objType");
			
			int videoType = 0;
			// An absent or empty objType leaves videoType at 0; "3" gives 3, and "abc" fails.
			if (!String.IsNullOrEmpty (firstCategoryType) && !int.TryParse (firstCategoryType, out videoType)) {
				EnterAppWithLoadVideoFail();
				return;
			}

			Debug.Log("从intent传来的videoType是："+videoType);

            //父亲box的ID
            string firstCategoryId = i.Call<string>("getStringExtra", "boxId");

			Debug.Log("从intent传来的boxId是："+firstCategoryId);

            string secondCategoryType = i.Call<string>("getStringExtra", "boxType");
			
			int categoryType = 0;
			// The same rule applies to boxType; an absent value leaves categoryType at 0, which
			// selects the one-level branch below.
			if (!String.IsNullOrEmpty (secondCategoryType) && !int.TryParse (secondCategoryType, out categoryType)) {
				EnterAppWithLoadVideoFail();
				return;
			}

			Debug.Log("从intent传来的boxType是："+categoryType);

            //播放第几部，视频有效
            string episode = i.Call<string>("getStringExtra", "episode");


			// episode defaults to 1 and, when present, is raised to at least 1: "0" and "-2" both
			// become 1, "4" stays 4, and a non-number fails.
			int seq = 1;//默认拉取cms单排序为1的视频
			if (!String.IsNullOrEmpty (episode)) {
				if (!int.TryParse(episode, out seq)) {
					EnterAppWithLoadVideoFail();
					return;
				}
				
				seq = Mathf.Max(seq,1);
			}

			Debug.Log("从intent传来的seq是："+seq);
			
			
			
			
			//最垂直的恶心函数调用
			if(categoryType == 0){
				// With boxType absent or 0, objId itself is the box id: type 3 goes to the live
				// handler, and anything else goes to dealBox with objId as categoryId.
				Debug.Log("信息只有一层，videoType和videoId分别是："+videoType+"  "+requestVideoId);
				if(videoType == 3){//P2P拉流
					dealVideoType3(requestVideoId);
				}else{
					dealBox(requestVideoId,null,seq);
					
				}
			}else{
				// With two levels, boxId names the box and objId the video. videoType is checked
				// before categoryType, so objType 1 with boxType 10 goes to dealVideoType1, not
				// dealBoxType10.
				Debug.Log("信息有两层，videoType和videoId分别是："+videoType+"  "+requestVideoId);
				if(videoType == 3){//p2p拉流
					dealVideoType3(requestVideoId);
				}else if(videoType == 1){
					dealVideoType1(firstCategoryId,requestVideoId,categoryType);
				}else
				{
					// Only boxType 10 takes the movie-library path; any other non-zero boxType
					// uses dealBox.
					if(categoryType == 10)
						dealBoxType10(firstCategoryId,requestVideoId,seq);
					else
						dealBox(firstCategoryId,requestVideoId,seq);
				}
				
			} 




		}



	}
}
