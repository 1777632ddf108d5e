/*
 * Holds the page of video cards for the active category and loads it from the source the current
 * mode selects: a built-in test list, the live feed, the paged history or 360 loaders, the CMS
 * loader, or the device's local videos. Paging methods first move
 * GalnetixDataManager.currentActiveCategory.CurrentPageNum, then LoadVideosByPage picks the
 * source. Loads end in UpdateCardData, which refills Items, copies total, page size and page
 * number back to the active category, and sends REFRESH_CARD_LIST with the caller's lockId.
 * PlayNextCard and PlayPreviousCard ask the server for a neighbouring video and fall back to the
 * CMS list when it returns none. Local paging works on the LocalContents cache that LoadLocalData
 * fills.
 */
using System;
using System.Collections.Generic;
using LitJson;
using PureMVC.Core;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using NotificationsEnum = GalnetixNote;

namespace WelriRex
{
	//Manages video lists
	public class CardListProxy : Proxy
	{
		// Cannot be null
		public const string NAME = "CardListProxy";


		/// <summary>
		/// Written in the live branch of LoadVideosByPage: page 1 sets it true when a live item
		/// came back. Later live pages read it in loadLiveOtherData to shift their range, so page 1
		/// has to load before later pages.
		/// </summary>
		public bool isHaveLiveHouse = false;

		/// <summary>
		/// The base Proxy keeps this new list as Data, and Items returns that same list.
		/// </summary>
		public CardListProxy() : base(NAME, new List<ContentItemVO>())
		{
		}

		//CardInfo
		public IList<ContentItemVO> Items
		{
			get
			{
				// UpdateCardData only clears and refills this list, so the cast keeps returning
				// the list given in the constructor.
				return (IList<ContentItemVO>)Data;
			}
		}

		/// <summary>
		/// Page size for remote categories, the test list and local paging;
		/// CurrentCategoryInfo.TotalPageCount also divides by it.
		/// </summary>
		public const int ITEM_COUNT_PER_PAGE = 6;
		/// <summary>
		/// Page size for history requests; the test list also reports it as its total, which gives
		/// two pages of six.
		/// </summary>
		public const int HISTORY_OR_LOCAL_COUNT_PER_PAGE = 12;
		/// <summary>
		/// Copied from PagePlayVideo.entryVideoId before each neighbour request and sent along with
		/// the current video id.
		/// </summary>
		private string entryVideoID = string.Empty;	//来自Native的入口视频ID
		/// <summary>
		/// Replaced by LoadLocalData only when the local manager succeeds with a non-null list;
		/// read by local paging and by the local branch of PlayPreviousCard.
		/// </summary>
		private IList<ContentItemVO> LocalContents = new List<ContentItemVO>();
		#region 获取/PageIndex/PageType操作
		/// <summary>
		/// Stores the page on the active category before loading it, so the persisted page number
		/// changes even if the request later fails.
		/// </summary>
		public void LoadCardData(int lockId, int pageNum)
		{
			GalnetixDataManager.currentActiveCategory.CurrentPageNum = pageNum;
			LoadVideosByPage(lockId, GalnetixDataManager.currentActiveCategory.data.CategoryId, pageNum);
		}
		/// <summary>
		/// 播放下一个（来自播放界面的连播按钮操作）
		/// </summary>
		/// <param name="isResumePlay">Is resume play.</param>
		public void PlayNextCard(ContentItemVO contentItem, bool isResumePlay = false)
		{
			// An item opened from Native carries its own category, and that category replaces the
			// active one for the lookup.
			int categoryId = GalnetixDataManager.currentActiveCategory.data.CategoryId;
            entryVideoID = PagePlayVideo.entryVideoId;
			if (contentItem.data.isFromNative)
			{
				categoryId = contentItem.data.categoryIdFromNative;
			}
			// The callback decodes the response with DesDecryptFromServer, parses a single
			// ContentItemVO, and then uses either the returned item or the CMS fallback.
			HttpAPIManager.GetNextVideo(categoryId, contentItem.videoID, entryVideoID, msg =>
										{
											msg = HttpAPIManager.DesDecryptFromServer(msg);
											var api = JsonMapper.ToObject<HttpResponseWithResult<ContentItemVO>>(msg);
											// No next item from the server: take the first entry
											// of page 1, six per page, from the CMS list for the
											// same category.
											if (api.result == null)
											{
												// 为了兼容没有entryVideoId的情况
												SingletonMono<CgiManager>.Instance.LoadVideoDataByCMS(categoryId, result =>
												{
													if (result.contents == null || result.contents.Count == 0)
													{
														Debug.Log("CardListProxy.PlayNextCard result.contents is null");
														GalnetixToast.Show("没有更多视频了", 2);
														return;
													}
													// Unlike the server path, this fallback refreshes
													// the selection list even when isResumePlay is true.
													if (result.contents[0] != null)
													{
														if (isResumePlay)
														{
															this.SendNotification(NotificationsEnum.SHOW_RESUMEPLAY_PANEL.ToString(), result.contents[0]);
														}
														else
														{
															this.SendNotification(NotificationsEnum.START_PLAY_VIDEO.ToString(), result.contents[0]);
														}
														//强行刷新选集
														this.SendNotification(NotificationsEnum.REFRESH_SELECTION_LIST.ToString());

													}
												}, error =>
												{
													Debug.LogError("=====PlayNextCard LoadVideoDataByCMS error" + error);
													GalnetixToast.Show("没有更多视频了", 2);
												}, 1, ITEM_COUNT_PER_PAGE);
											}
											else
											{
												// Only a non-empty entry id from the server replaces
												// the shared one, so a response without one keeps
												// the previous value.
												if (!string.IsNullOrEmpty(api.entryVideoID))
												{
													PagePlayVideo.entryVideoId = api.entryVideoID;
												}
												ContentItemVO last = api.result;
												// Copy the Native flags onto the returned item so
												// the following next or previous call stays in the
												// same category.
												if (contentItem.data.isFromNative)
												{
													last.data.isFromNative = true;
													last.data.categoryIdFromNative = categoryId;
												}
												// isResumePlay shows the resume panel instead of
												// starting playback, and the selection list is
												// refreshed only when playback starts.
												if (isResumePlay)
												{
													this.SendNotification(NotificationsEnum.SHOW_RESUMEPLAY_PANEL.ToString(), last);
												}
												else
												{
													this.SendNotification(NotificationsEnum.START_PLAY_VIDEO.ToString(), last);
												}

												if (!isResumePlay)
												{
													//强行刷新选集
													this.SendNotification(NotificationsEnum.REFRESH_SELECTION_LIST.ToString());
												}
											}
										}, null);
		}

    /// <summary>
    /// 播放上一个
    /// </summary>
    public void PlayPreviousCard(ContentItemVO contentItem)
    {
			// Local mode or a local item: step back through the LocalContents cache instead of
			// asking the server.
			if (GalnetixDataManager.useLocalCategory || contentItem.isLocalVideo)
			{
				var preLocalIndex = 0;
				for (int i = 0; i < LocalContents.Count; i++)
				{
					if (contentItem.videoID.Equals(LocalContents[i].videoID))
					{
						preLocalIndex = i;
						break;
					}
				}
				// A video missing from the cache leaves the index at 0, so it ends in the toast
				// just like the first one. Example: found at index 3 → index 2 is played.
				preLocalIndex = preLocalIndex - 1;
				if (preLocalIndex >= 0)
				{
					this.SendNotification(NotificationsEnum.START_PLAY_VIDEO.ToString(), LocalContents[preLocalIndex]);
				}
				else
				{
					GalnetixToast.Show("没有更多本地视频啦...", 2);
				}
				return;
			}
			// Category and entry-id choice are the same as in PlayNextCard, but the server's entry
			// id is not written back here.
			int categoryId = GalnetixDataManager.currentActiveCategory.data.CategoryId;
			entryVideoID = PagePlayVideo.entryVideoId;
			if (contentItem.data.isFromNative)
			{
				categoryId = contentItem.data.categoryIdFromNative;
			}
			HttpAPIManager.GetPreviousVideo(categoryId, contentItem.videoID, entryVideoID, msg =>
											{
												msg = HttpAPIManager.DesDecryptFromServer(msg);
												var api = JsonMapper.ToObject<HttpResponseWithResult<ContentItemVO>>(msg);
												// No previous item: request page videoTotal with a
												// page size of one (page number then page size, as
												// in LoadVideosByPage), which is the single item at
												// the last position. Example: 40 videos → page 40 of
												// size 1 → the 40th item. videoTotal comes from the
												// active category even when categoryId came from a
												// Native item.
												if (api.result == null)
												{
													// 为了兼容没有entryVideoId的情况
													SingletonMono<CgiManager>.Instance.LoadVideoDataByCMS(categoryId, result =>
													{
														if (result.contents == null || result.contents.Count == 0)
														{
															Debug.Log("CardListProxy.PlayPreviousCard result.contents is null");
															GalnetixToast.Show("没有更多视频了", 2);
															return;
														}
														if (result.contents[0] != null)
														{
															this.SendNotification(NotificationsEnum.START_PLAY_VIDEO.ToString(), result.contents[0]);
															//强行刷新选集
															this.SendNotification(NotificationsEnum.REFRESH_SELECTION_LIST.ToString());

														}
													}, error =>
													{
														Debug.LogError("=====PlayNextCard LoadVideoDataByCMS error" + error);
														GalnetixToast.Show("没有更多视频了", 2);
													},GalnetixDataManager.currentActiveCategory.categoryInfo.data.videoTotal,1);
													Debug.LogError("GalnetixDataManager.currentActiveCategory.TotalVideoCount" + GalnetixDataManager.currentActiveCategory.TotalVideoCount);
				} else {
														// A previous item always starts playback, with no
														// resume panel, and the selection list is always
														// refreshed.
														ContentItemVO last = api.result;
														if (contentItem.data.isFromNative)
														{
															last.data.isFromNative = true;
															last.data.categoryIdFromNative = categoryId;
														}
														this.SendNotification(NotificationsEnum.START_PLAY_VIDEO.ToString(), last);
															this.SendNotification(NotificationsEnum.REFRESH_SELECTION_LIST.ToString());
												}
											}, null);
		}
		/// <summary>
		/// Picks the source by category id and mode flags in this order: id -1, live, history, 360,
		/// then the CMS loader. Only the history and 360 branches send SAVE_CARD_LIST_PN, and they
		/// send it right after starting the request, not after it succeeds.
		/// </summary>
		private void LoadVideosByPage(int lockId, int CategoryId, int pageNum)
		{
			if (CategoryId == -1)
			{
				//AOT local
				string[] urlarr = {
					#region 2D STM
					//video.2d.mono.60f
					"http://203.0.113.10/ffmpeg_build_nv_static/releasetest/2d_cubic_960/front.m3u8",
					"http://203.0.113.10/ffmpeg_build_nv_static/releasetest/2d_cubic_720/front.m3u8",

					//video.2d.mono.120f
					"http://203.0.113.10/ffmpeg_build_nv_static/releasetest/2d_offsetcubic_960/out.m3u8",
					"http://203.0.113.10/ffmpeg_build_nv_static/releasetest/2d_offsetcubic_720/out.m3u8",
					//video.2d.mono.flat
					"http://203.0.113.10/ffmpeg_build_nv_static/releasetest/2d_pyramid_960/out.m3u8",
					"http://203.0.113.10/ffmpeg_build_nv_static/releasetest/2d_pyramid_720/out.m3u8",
					#endregion

					#region 2D TABTAB
					//video.3d.mono.60f
					"http://203.0.113.10/ffmpeg_build_nv_static/releasetest/3d_cubic_960/front.m3u8",
					"http://203.0.113.10/ffmpeg_build_nv_static/releasetest/3d_cubic_720/front.m3u8",
					//video.3d.mono.120f
					"http://203.0.113.10/ffmpeg_build_nv_static/releasetest/3d_offsetcubic_960/out.m3u8",
					"http://203.0.113.10/ffmpeg_build_nv_static/releasetest/3d_offsetcubic_720/out.m3u8",
					//video.3d.mono.flat
					"http://203.0.113.10/ffmpeg_build_nv_static/releasetest/3d_pyramid_960/out.m3u8",
					"http://203.0.113.10/ffmpeg_build_nv_static/releasetest/3d_pyramid_720/out.m3u8",
					#endregion

				};
				// Parallel to urlarr: entry j of each of the three arrays describes the same card,
				// so all three must keep the same length and order.
				int[] transtitleType = {
					#region 2D STM
					2,2,
					4,4,
					5,5,
					#endregion
					#region 2D TABTAB
					2,2,
					4,4,
					5,5
					#endregion
				};
				int[] dimensionType = {
					#region 2D STM
					1,1,
					1,1,
					1,1,
					#endregion
					#region 2D TABTAB
					2,2,
					2,2,
					2,2
					#endregion
				};
				// The result claims six per page and a total of twelve, so paging offers exactly
				// two pages.
				var result = new ResultContents();
				result.contents = new List<ContentItemVO>();
				result.pl = ITEM_COUNT_PER_PAGE;
				// Page numbers below 1 are treated as page 1.
				if (pageNum < 1)
				{
					pageNum = 1;
				}
				result.pn = pageNum;
				result.total = HISTORY_OR_LOCAL_COUNT_PER_PAGE;
				for (int i = 0; i < ITEM_COUNT_PER_PAGE; i++)
				{
					// Global index into the arrays: page 1 uses j 0–5 and page 2 uses j 6–11.
					var j = i + (pageNum - 1) * ITEM_COUNT_PER_PAGE;
					var cvo = new ContentItemVO();
					cvo.type = 1;
					cvo.data = new ContentData();
					cvo.data.urlFromNative = urlarr[j];
					cvo.data.id = "test" + j;
					cvo.data.transcodingType = transtitleType[j];
					cvo.data.dimensionType = dimensionType[j];
					cvo.data.isFromNative = true;
					cvo.data.duration = 180;
					// The card name is the URL with its shared leading path removed, which leaves
					// the variant folder and the playlist file.
					cvo.data.name = urlarr[j].Replace("http://203.0.113.10/ffmpeg_build_nv_static/releasetest/", string.Empty);
					cvo.data.bigPic = cvo.data.middlePic = "https://img6.bdstatic.com/img/image/smallpic/yuanjihuasuoluexiaotu.jpg";
					result.contents.Add(cvo);
				}

				UpdateCardData(result, lockId);
			}
			else if (GalnetixDataManager.useLiveCategory)
			{
				if (pageNum == 1) //看看是否有正在播出的直播
				{
					// Reset before the request so that a failed or empty lookup leaves later pages
					// unshifted.
					isHaveLiveHouse = false;
					HttpAPIManager.GetLiveHouseNewestDetail
					((data) =>
					 {
						 var contentItemVO = LiveHouseCountDownOK(data);
						 if (contentItemVO != null)
						 {
							 isHaveLiveHouse = true;
						 }
						 // Called whether or not a live item came back; it loads the rest of page
						 // 1, with the live item when there is one.
						 UpdateLiveHouseCardData(contentItemVO, lockId, CategoryId, pageNum);
					 },
					 (errorMsg) =>
					 {
						 GalnetixToast.ShowDataFail();
						 isHaveLiveHouse = false;
						 // On error page 1 still loads, with no live item and an unshifted range.
						 loadLiveOtherData(lockId, CategoryId, pageNum, ITEM_COUNT_PER_PAGE);
					 }
					);
				}
				else
				{
					// Later pages depend on isHaveLiveHouse as the last page-1 load left it.
					loadLiveOtherData(lockId, CategoryId, pageNum, ITEM_COUNT_PER_PAGE);
				}
			}
			else if (GalnetixDataManager.useHistoryCategory)
			{
				// History requests twelve per page, the same size LoadNextPage uses for history.
				SingletonMono<CgiManager>.Instance.LoadVideoDataByPage(GalnetixDataManager.currentActiveCategory.data.CategoryId, result =>
				{
					UpdateCardData(result, lockId);
				}, (errorMsg) =>
					   {
						   GalnetixToast.ShowDataFail();
					   }, pageNum, HISTORY_OR_LOCAL_COUNT_PER_PAGE);
				// The page number is saved at once, before the request returns.
				var rofl = new CategoryListProxy.CategoryInfo(CategoryId, pageNum);
				SendNotification(NotificationsEnum.SAVE_CARD_LIST_PN.ToString(), rofl);
			}
			else if (GalnetixDataManager.usePano360Category)//360视频
			{
				SingletonMono<CgiManager>.Instance.LoadVideoDataByPage(GalnetixDataManager.currentActiveCategory.data.CategoryId, result =>
				{
					UpdateCardData(result, lockId);
				}, (errorMsg) =>
					   {
						   GalnetixToast.ShowDataFail();
					   }, pageNum, ITEM_COUNT_PER_PAGE);
				var rofl = new CategoryListProxy.CategoryInfo(CategoryId, pageNum);
				SendNotification(NotificationsEnum.SAVE_CARD_LIST_PN.ToString(), rofl);
			}
			else
			{
				// The default branch loads through the CMS loader and does not save the page
				// number.
				SingletonMono<CgiManager>.Instance.LoadVideoDataByCMS(GalnetixDataManager.currentActiveCategory.data.CategoryId, result =>
				{
					UpdateCardData(result, lockId);
				}, (errorMsg) =>
					   {
						   GalnetixToast.ShowDataFail();
					   }, pageNum, ITEM_COUNT_PER_PAGE);
				var rofl = new CategoryListProxy.CategoryInfo(CategoryId, pageNum);
			}
		}
		//直播专用调用后台加载数据
		private void loadLiveOtherData(int lockId, int CategoryId, int pn, int pl)
		{
			// The one-based page becomes a zero-based pn, and the index range for
			// LoadLiveDataForHomeByPage is computed from it; with a live item on page 1, later
			// pages start four items in. Example with pl 6: live present, page 2 → pn 1 → range 4
			// to 9, page 3 → 10 to 15; no live item, page 2 → 6 to 11.
			int startIndex = 0;
			int endIndex = 0;
			pn--;
			if (isHaveLiveHouse)
			{
				if (pn == 0)
				{
					startIndex = 0;
					endIndex = 3;
				}
				else
				{
					startIndex = (pn - 1) * pl + 4; //里面有4个非录像回放
					endIndex = startIndex + 5;
				}
			}
			else
			{
				startIndex = pn * pl;
				endIndex = pn * pl + 5;
			}

			SingletonMono<CgiManager>.Instance.LoadLiveDataForHomeByPage(result =>
			{
				// Restore the one-based page and the requested page size before UpdateCardData
				// copies them to the active category.
				result.pn = pn + 1;
				result.pl = pl;
				UpdateCardData(result, lockId);
			}, (errorMsg) =>
						 {
							 GalnetixToast.ShowDataFail();
						 }, startIndex, endIndex);
		}
		/// <summary>
		/// Returns the parsed live item, or null when the parse gives no object or no result; page
		/// 1 treats null as no live stream.
		/// </summary>
		private ContentItemVO LiveHouseCountDownOK(string info)
		{
			string data = HttpAPIManager.DesDecryptFromServer(info);
			HttpResponseWithResult<ContentItemVO> temp = JsonMapper.ToObject<HttpResponseWithResult<ContentItemVO>>(data);
			if (temp != null && temp.result != null)
			{
				return temp.result;
			}
			return null;
		}


		public void LoadNextPage(int lockId)
		{
			int total = GalnetixDataManager.currentActiveCategory.TotalVideoCount;
			int pagenum = GalnetixDataManager.currentActiveCategory.CurrentPageNum;
			// Advances only while the current page has not yet reached the total; history counts
			// twelve per page and other modes six. Example: total 14, six per page, page 2 → 12 <
			// 14 → page 3 loads; on page 3, 18 ≥ 14 → nothing happens.
			if (GalnetixDataManager.currentActiveCategory.CurrentPageNum * (GalnetixDataManager.useHistoryCategory ? HISTORY_OR_LOCAL_COUNT_PER_PAGE : ITEM_COUNT_PER_PAGE) >= total)
			{
				return;
			}
			pagenum++;
			// Stored before loading; UpdateCardData later overwrites it with the page number the
			// result reports.
			GalnetixDataManager.currentActiveCategory.CurrentPageNum = pagenum;
			LoadVideosByPage(lockId, GalnetixDataManager.currentActiveCategory.data.CategoryId, pagenum);
		}

		public void LoadPageByNum(int lockId, int newPageNum)
		{
			int total = GalnetixDataManager.currentActiveCategory.TotalVideoCount;
			Debug.LogFormat("LoadPageByNum Total{0}; PageNum{1}", total, newPageNum);
			// Pages outside 1..TotalPageCount are ignored, and TotalPageCount is computed with six
			// per page.
			if (newPageNum < 1 || newPageNum > GalnetixDataManager.currentActiveCategory.TotalPageCount)
			{
				return;
			}
			GalnetixDataManager.currentActiveCategory.CurrentPageNum = newPageNum;
			LoadVideosByPage(lockId, GalnetixDataManager.currentActiveCategory.data.CategoryId, newPageNum);
		}

		public void LoadPreviousPage(int lockId)
		{
			int total = GalnetixDataManager.currentActiveCategory.TotalVideoCount;
			int pagenum = GalnetixDataManager.currentActiveCategory.CurrentPageNum;
			Debug.LogFormat("LoadPrevious Total{0}; PageNum{1}", total, pagenum);
			// Page 1 or lower stays where it is; otherwise the page before is stored and loaded.
			if (pagenum <= 1)
			{
				return;
			}
			pagenum--;
			GalnetixDataManager.currentActiveCategory.CurrentPageNum = pagenum;
			LoadVideosByPage(lockId, GalnetixDataManager.currentActiveCategory.data.CategoryId, pagenum);
		}



		private void UpdateCardData(ResultContents result, int lockId)
		{
			// Null contents still clear the cards and set placeholder counts (total 1, six per
			// page, page 1). REFRESH_CARD_LIST is still sent so the view redraws empty, and then
			// the empty-data toast shows.
			if (result.contents == null)
			{	// 兼容一下null的情况
				Debug.Log("CardListProxy.UpdateCardData result.contents is null");
				Items.Clear();
				GalnetixDataManager.currentActiveCategory.TotalVideoCount = 1;
				GalnetixDataManager.currentActiveCategory.ItemCount = 6;
				GalnetixDataManager.currentActiveCategory.CurrentPageNum = 1;
				this.SendNotification(NotificationsEnum.REFRESH_CARD_LIST.ToString(), lockId);
				GalnetixToast.ShowEmptyData();
				return;
			}
			// Refilled in place, so any holder of the Data list sees the new page.
			Items.Clear();
			GalnetixDataManager.currentActiveCategory.TotalVideoCount = result.total;
			GalnetixDataManager.currentActiveCategory.ItemCount = result.pl;
			GalnetixDataManager.currentActiveCategory.CurrentPageNum = result.pn;
			foreach (ContentItemVO model in result.contents)
			{
				Items.Add((ContentItemVO)model);
			}
			// The lockId the caller passed in goes back as the notification body.
			this.SendNotification(NotificationsEnum.REFRESH_CARD_LIST.ToString(), lockId);
		}
		/// <summary>
		/// Assembles page 1 when live data is in use. With no live item it falls back to
		/// loadLiveOtherData, where isHaveLiveHouse is false. With a live item it fetches range 0
		/// to 3 (ITEM_COUNT_PER_PAGE - 3), appends the live item at the end, and reports page 1
		/// with five per page; the total is whatever the live feed returned. If that fetch fails,
		/// the page shows only the live item, with total 1.
		/// </summary>
		private void UpdateLiveHouseCardData(ContentItemVO item, int lockId, int CategoryId, int pageNum)
		{
			if (item == null)
			{
				Debug.Log("CardListProxy.UpdateCardData result.contents is null");
				Items.Clear();
				loadLiveOtherData(lockId, CategoryId, pageNum, ITEM_COUNT_PER_PAGE);
				return;
			}
			SingletonMono<CgiManager>.Instance.LoadLiveDataForHomeByPage(resultOther =>
			{
				if (resultOther.contents == null)
				{
					resultOther.contents = new List<ContentItemVO>();
				}
				resultOther.contents.Add(item);
				resultOther.pn = 1;
				resultOther.pl = ITEM_COUNT_PER_PAGE - 1;
				UpdateCardData(resultOther, lockId);
			}, (errorMsg) =>
						 {
							 GalnetixToast.ShowDataFail();
							 ResultContents resultTemp = new ResultContents();
							 List<ContentItemVO> ContentItemVOList = new List<ContentItemVO>();
							 ContentItemVOList.Add(item);
							 resultTemp.contents = ContentItemVOList;
							 resultTemp.pn = 1;
							 resultTemp.pl = 1;
							 resultTemp.total = 1;
							 UpdateCardData(resultTemp, lockId);
						 }, 0, ITEM_COUNT_PER_PAGE - 3);
		}
		#endregion

		#region 本地
		public void LoadLocalData(int lockId)
		{
			// On success the cache is replaced only by a non-null list and page 1 is shown; a
			// failed lookup changes nothing and sends no refresh.
			GalnetixLocalVideosManager.Instance.getLocalVideos((result, success) =>
			{
				if (success)
				{
					if (result != null)
					{
						LocalContents = result;
					}
					UpdateCardData(GetLocalVideosByPn(1), lockId);
				}
			});
		}
		public void LoadLocalNextPage(int lockId)
		{
			int pagenum = GalnetixDataManager.currentActiveCategory.CurrentPageNum;
			// Stops when the current page already covers the cache, counting six per page.
			// Example: 13 videos, page 2 → 12 < 13 → page 3 with one video. The page number is
			// updated later by UpdateCardData from the result, not here.
			if (LocalContents == null || pagenum * ITEM_COUNT_PER_PAGE >= LocalContents.Count)
			{
				return;
			}
			UpdateCardData(GetLocalVideosByPn(pagenum + 1), lockId);
		}
		public void LoadLocalPreviousPage(int lockId)
		{
			int pagenum = GalnetixDataManager.currentActiveCategory.CurrentPageNum;
			// Page 1 or lower stays where it is; otherwise the page before is sliced from the
			// cache.
			if (LocalContents == null || pagenum <= 1)
			{
				return;
			}
			UpdateCardData(GetLocalVideosByPn(pagenum - 1), lockId);
		}
		/// <summary>
		/// Cuts page pn out of the cache, six per page. An empty cache or pn ≤ 0 returns a result
		/// with null contents, which UpdateCardData shows as empty.
		/// </summary>
		private ResultContents GetLocalVideosByPn(int pn)
		{
			ResultContents result = new ResultContents();
			result.pn = pn;
			result.total = LocalContents.Count;
			var list = new List<ContentItemVO>();
			if (LocalContents == null || LocalContents.Count <= 0 || pn <= 0)
			{
				return result;
			}
			var startIndex = (pn - 1) * ITEM_COUNT_PER_PAGE;
			var endIndex = startIndex + ITEM_COUNT_PER_PAGE;
			var i = startIndex;
			for (; i < endIndex && i < LocalContents.Count; i++)
			{
				list.Add(LocalContents[i]);
			}
			// Equals the number of items actually taken. Example: 13 videos, pn 3 → start 12, end
			// 18, the loop stops at 13 → (13 − 18) + 6 = 1.
			result.pl = (i - endIndex) + ITEM_COUNT_PER_PAGE;
			result.contents = list;
			return result;
		}
		#endregion
	}
}
