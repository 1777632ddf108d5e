/*
 * Drives video playback for the VR player. PlayVideo picks a route from the kind of video: a
 * native URL, a local file, the local video library, live, live house, Ali-stored, or a
 * UPS-resolved address. Every route that plays ends in GoPlay, which picks a start position and
 * hands off to GoPlayWithSeekPosition to set up the screen and load the movie controller. The
 * movie controller's ready, first-frame, error, buffering and end callbacks drive the loading UI,
 * reporting and the static PLAYING flag. Network lookups share one static retry counter, and
 * Invoke/InvokeRepeating timers poll live and live-house status and run countdowns, announcing
 * results as facade notifications.
 */
using UnityEngine;
using DG.Tweening;
using System;
using System.Collections.Generic;
using Galnetix.VRPro.Ups;
using System.IO;
using VRStandardAssets.Utils;
namespace LorsaNex
{
	/// <summary>
	/// 优酷播放管理类
	/// </summary>
	public class LorsaNexManager : SingletonMono<LorsaNexManager>
	{

		/// <summary>
		/// 屏幕管理器
		/// </summary>
		public static GalnetixScreenManager screenManager;

		/// <summary>
		/// 视频播放控制
		/// </summary>
		public static GalnetixMovieCtrl movieCtrl;

		/// <summary>
		/// 当前要播放的视频
		/// </summary>
		private static ContentItemVO m_video;
        /// <summary>
        /// 当前要播放的视频，相比m_video，增加了不为空的判断限制
        /// </summary>
        private static ContentItemVO m_videoForHistoryReport = null;
        /// <summary>
        /// 当前要播放的视频
        /// </summary>
        public static ContentItemVO CurrentPlayVideo
        {
            // Returns the raw current video, which can be null; CurrentVideoForHistoryReport may
            // hold a different one.
            get { return m_video; }
            // Setting null clears both fields. Otherwise the report video is taken when none is
            // held or when the held one is not live. Example: with live video A held, setting
            // non-live B leaves the report video at A until null is assigned.
            set
            {
                m_video = value;
                if (m_video == null)
                {
                    m_videoForHistoryReport = null;
                    return;
                }
                else if (m_videoForHistoryReport == null)
                {
                    m_videoForHistoryReport = m_video;
                }
                else
                {
                    // A held live video is kept, so a later assignment does not replace it for
                    // history reporting.
                    if (m_videoForHistoryReport.isLive == true)
                    {//直播视频的详情不会走到这里来，直播是进入页面后请求视频流，不会走videoinfo的

                    }
                    else
                    {
                        m_videoForHistoryReport = m_video;
                    }
                    
                }
            }
        }
        /// <summary>
        /// Read-only view of the video kept by the CurrentPlayVideo setter rules, not necessarily
        /// the one now playing.
        /// </summary>
        public static ContentItemVO CurrentVideoForHistoryReport
        {
            get { return m_videoForHistoryReport; }
        }
        /// <summary>
        /// 第几个分段视频的位置
        /// </summary>
        public static int seg = 0;

		/// <summary>
		/// 分段视频播放URL列表
		/// </summary>
		static List<string> segURLs = new List<string>();

		/// <summary>
		/// 播放信息
		/// （观看记录和收藏用）
		/// </summary>
		public static PlayInfo playInfo;

		/// <summary>
		/// 播放上报开始时间
		/// </summary>
		int reportPlaytimeStart;

		int historySeek;

		/// <summary>
		/// 是否显示加载中
		/// </summary>
		bool showLoading;

		/// <summary>
		/// 是否已出错
		/// </summary>
		bool isError;

		/// <summary>
		/// 此次请求距上次请求秒数
		/// </summary>
		int liveseconds;

		long nowTime;

		/// <summary>
		/// 倒计时是否结束
		/// </summary>
		bool isOver;

		/// <summary>
		/// 直播中状态请求间隔秒数
		/// </summary>
		int repeateTime = 60;

		/// <summary>
		/// 倒计时剩余秒数
		/// </summary>
		long fixedTime = -1L;

		/// <summary>
		/// 请求重试次数
		/// </summary>
		static int retry = 0;

		/// <summary>
		/// 是否正在播放
		/// </summary>
		public static bool PLAYING = false;

        /// <summary>
        /// 播放页面
        /// </summary>
        public static bool PLAY_SCENE { get { return WelriRex.WelriRexPage.IsTopPage<PagePlayVideo>() || WelriRex.WelriRexPage.IsTopPage<PageLockScreen>(); } }

        /// <summary>
        /// 已开播的直播预告播放页面
        /// </summary>
        public static bool PLAY_LIVE_READY_SCENE { get { return WelriRex.WelriRexPage.IsTopPage<PagePlayVideo>() && CurrentPlayVideo != null && CurrentPlayVideo.isLive && CurrentPlayVideo.liveStatus == ContentItemVO.LIVE_FORMATING; } }

        /// <summary>
		/// 直播预告播放页面
		/// </summary>
        public static bool PLAY_LIVE_TRAILER_SCENE { get { return WelriRex.WelriRexPage.IsTopPage<PageLivePreview>() && CurrentPlayVideo != null && CurrentPlayVideo.liveStatus == ContentItemVO.LIVE_NOT_READY && CurrentPlayVideo.hasLiveTrailer; } }
        /// <summary>
        /// 直播屋等待界面
        /// </summary>
        public static bool LIVE_HOUSE_SCENE { get { return WelriRex.WelriRexPage.IsTopPage<PageWaitingRoom>(); } }
        /// <summary>
        /// 是否开启播放中控显示开关
        /// </summary>
        public static bool IS_SHOW_PLAYCONTROLLER_PANEL = true;
        /// <summary>
        /// 是否能显示播放中控。播放中或者直播预告播放页面才能显示中控
        /// </summary>
        public static bool CAN_PLAYCONTROLLER_SHOW
        {
            // Both the master switch and a player or trailer page on top are required; turning the
            // switch off hides the controller on every page.
            get { return IS_SHOW_PLAYCONTROLLER_PANEL && (PLAY_SCENE || PLAY_LIVE_TRAILER_SCENE); }
        }
		/// <summary>
		/// Both components must sit on the same GameObject as this manager; the static fields are
		/// filled here, so playback calls before Start find them null.
		/// </summary>
		public void Start ()
		{
			movieCtrl = base.GetComponent<GalnetixMovieCtrl> ();
			screenManager = base.GetComponent<GalnetixScreenManager> ();
		}

		/// <summary>
		/// Play the specified video and reload.
		/// </summary>
		/// <param name="video">Video.</param>
		/// <param name="reload">If set to <c>true</c> reload.</param>
		public void PlayVideo (ContentItemVO video, bool reload = false)
		{
			// showLoading is computed before CurrentPlayVideo is replaced because it compares
			// against the previous m_video. Example: the same videoID with reload true gives false
			// (no loading view); any call with reload false gives true.
			WelriRex.ApplicationFacade.Instance.SendNotification ("HIDE_RESUMEPLAY_PANEL");
			showLoading = m_video == null || !video.videoID.Equals(m_video.videoID) || !reload;
				

			// Assigning through the property also updates the history-report video, and seg is
			// reset so every route starts from the first segment.
			CurrentPlayVideo = video;
			seg = 0;
            // Only movies, movie-library series and plain videos initialise the preview manager
            // with this ID.
            if (video.isMovieOrMovieLibrarySeries || video.isVideo)
            {//回收预告
                GalnetixPreviewsManager.Instance.InitWithVideoID(video.videoID);
            }
            //选择屏幕类型
            SelectScreen(video);
            // Screen selection and the 3D background run before the movieCtrl check, so they still
            // happen when the controller is missing.
            GalnetixSceneManager.Instance.LoadLivesPanorama3DBackground(video);

			// Without a controller, nothing below runs and no request is made.
			if (movieCtrl == null) {
				UnityEngine.Debug.LogError ("Error MovieCtrl is NULL !");
				return;
			}

			// A native URL takes priority over every other kind of video and is played as given.
			if (video.data.isFromNative && !string.IsNullOrEmpty(video.data.urlFromNative))
            {//直接播放本身
                Debug.Log("=====play from native : " + video.data.urlFromNative);
                GoPlay(video.data.urlFromNative);
			}
			else if (video.isLocal) {

				// Slot 0 of segURLs is reused rather than cleared, so any later segments from an
				// earlier multi-segment video stay in the list.
				if (segURLs.Count < 1) {
					segURLs.Add (video.videoID);
				} else {
					segURLs [0] = video.videoID;
				}
				PlayLocal ();				
			}
			else if (video.isLocalVideo)
            {//本地视频库的
                if (segURLs.Count < 1)
                {
                    segURLs.Add(video.data.localVideoInfo.videoPath);
                }
                else
                {
                    segURLs[0] = video.data.localVideoInfo.videoPath;
                }
                string url = "file://" + segURLs[seg];
                GoPlay(url);
            }
            else if (video.isLive)
            {
                // Only live and playback states fetch a stream. A formatting video, or a not-ready
                // one without a trailer, just hides the loading view and plays nothing.
                if (video.liveStatus == ContentItemVO.LIVE_PLAYING || video.liveStatus == ContentItemVO.LIVE_PLAYBACK)
                {
                    GetLiveStream(video.videoID);
                }
                else if (video.liveStatus == ContentItemVO.LIVE_FORMATING)
                {
                    //预告解码中，则不播放
                    LoadingView.Hidden();
                }
                else if (video.liveStatus == ContentItemVO.LIVE_NOT_READY)
                {
                    if (video.hasLiveTrailer)
                    {//进行预告播放请求
                        // The trailer code replaces the video ID for the UPS request, while
                        // CurrentPlayVideo stays the live item.
                        GetInfoAndPlay(video, video.data.trailerCode);
                    }
                    else
                    {//无预告，不播放
                        LoadingView.Hidden();
                    }
                }
            }
            else if (video.isLiveHouse)
            {//直播屋
                // A playing live house plays its first stream address directly; ending, not-ready
                // and captioning states only hide the loading view.
                if (video.liveHouseStatus == ContentItemVO.LIVE_HOUSE_PLAYING)
                {
                    //直播播放
                    GoPlay(video.streams[0].address);
                }
                else if (
                    (video.liveHouseStatus == ContentItemVO.LIVE_HOUSE_ENDING)
                    || (video.liveHouseStatus == ContentItemVO.LIVE_HOUSE_NOT_READY)
                    || (video.liveHouseStatus == ContentItemVO.LIVE_HOUSE_CLOSED_CAPTIONING)
                    )
                {
                    //解码中，预告未开始，结束 ，则不播放
                    LoadingView.Hidden();
                }
            }
            else
            {
                // storeType 1 goes to the Ali address service and returns before the isParanoma
                // adjustment below; that path forces the format itself when the server reports
                // code 1007.
                if (video.storeType == 1)
                {
                    GetAliAddressAndPlay(video);
                    return;
                }
                // isParanoma 2 forces transcodingType 1 before the UPS request.
                if (video.isParanoma == 2)
                {//强制一下左右格式
                    video.data.transcodingType = 1;
                }
                GetInfoAndPlay(video);
            }
        }
        public void GetAliAddressAndPlay(ContentItemVO video)
        {
            // retry is zeroed after the request is sent, so a new lookup always gets a fresh set
            // of retries.
            HttpAPIManager.GetAliPlayInfo(video, DealAliInfoPlay, AliRequestError);
            retry = 0;
        }
        /// <summary>
        /// Kept in a field so UpsRequestError can re-request the same ID, including a trailer code,
        /// without the original arguments.
        /// </summary>
        string upsVideoID;
        public void GetInfoAndPlay(ContentItemVO video,string videoID = null)
        {
            // A trailer code can be passed in place of the video's own ID; UpsRequestError retries it.
            upsVideoID = videoID == null ? video.videoID : videoID;
            UpsManager.Instance.RequestGalnetixUrl(upsVideoID, DealUpsInfoPlay, UpsRequestError);
            retry = 0;
        }

        /// <summary>
        /// The notification goes out before the error check, so listeners receive the info even
        /// when the conversion failed.
        /// </summary>
        private void DealUpsInfoPlay(UVideoInfo videoInfo)
        {
            WelriRex.ApplicationFacade.Instance.SendNotification("CHECK_UPS_INFO", videoInfo);
            //trial不为空时，能比播放试用播放，然后弹出购买界面
            if (videoInfo.trial != null)
            {
                Debug.Log("devlog=====videoInfo.trial.type="+ videoInfo.trial.type+ "  time="+ videoInfo.trial.time+"  episodes="+ videoInfo.trial.episodes + "  user.vip="+videoInfo.user.vip);
            }
            else
            {
                Debug.Log("devlog=====videoInfo.trial为空");
            }
            //转换出错
            if (videoInfo.error != null)
            {
                // With an error, no URL is picked and nothing plays.
                return;
            }
            string url = string.Empty;
            UStream ustream = null;
            // Formats are tried in a fixed order and the first one present wins. Example: a
            // response with no mp4hd3 but with mp4hd2 and mp4hd plays the mp4hd2 m3u8_url.
            if ((ustream = videoInfo.GetUpsUrlByFormat("mp4hd3")) != null)
            {
                url = ustream.m3u8_url;
            }
            else if ((ustream = videoInfo.GetUpsUrlByFormat("mp4hd2")) != null)
            {
                url = ustream.m3u8_url;
            }
            else if ((ustream = videoInfo.GetUpsUrlByFormat("mp4hd")) != null)
            {
                url = ustream.m3u8_url;
            }
            else if ((ustream = videoInfo.GetUpsUrlByFormat("flvhd")) != null)
            {
                url = ustream.m3u8_url;
            }
            else if ((ustream = videoInfo.GetUpsUrlByFormat("3gphd")) != null)
            {
                url = ustream.m3u8_url;
            }
            // An empty URL, whether no format matched or the chosen stream had an empty m3u8_url,
            // is logged and nothing plays.
            if (string.IsNullOrEmpty(url))
            {
                Debug.LogError("beltetec DealUpsInfoPlay url IsNullOrEmpty");
            }
            else
            {
                GoPlay(url);
            }
        }
        /// <summary>
        /// Each failure raises the shared counter. Failures 1 to 4 resend the request, giving five
        /// attempts in all; every failure is also logged below.
        /// </summary>
        void UpsRequestError(string errorMsg)
        {
            retry++;
            if (retry < 5)
            {
                UpsManager.Instance.RequestGalnetixUrl(upsVideoID, DealUpsInfoPlay, UpsRequestError);
            }
            else {
                Debug.LogError("GetUpsAddressAndPlay error dead!"+errorMsg);
            }
            Debug.LogError("GetUpsAddressAndPlay error::" + errorMsg);
        }

  

        /// <summary>
        /// 阿里播放出错处理
        /// </summary>
        /// <param name="error"></param>
        public void AliRequestError(string error)
        {
            retry++;
            if (retry < 5)
            {
                // Retries with whatever m_video is at the time of the failure.
                HttpAPIManager.GetAliPlayInfo(m_video, DealAliInfoPlay, AliRequestError);
            }
            else
            {
                Debug.LogError("GetAliAddressAndPlay error dead!" + error);
            }
            Debug.LogError("GetAliAddressAndPlay error::" + error);
        }
        public void RequestError(string error)
        {
            retry++;
            if (retry < 5)
            {
                // Retries the plain play-info request, whose success goes to DealInfoAndPlay.
                HttpAPIManager.GetPlayInfo(m_video.videoID, DealInfoAndPlay, RequestError);
            }
            else
            {
                Debug.LogError("GetPlayInfo error dead!" + error);
            }
            Debug.LogError("GetPlayInfo error::" + error);
        }

        private void DealAliInfoPlay(string info)
		{
			
			// The payload is decrypted before parsing. Parse or playback exceptions below are only
			// logged, with no retry.
			string infoDecrypt = HttpAPIManager.DesDecryptFromServer (info);

            try
            {
                AddressInfo playInfo = LitJson.JsonMapper.ToObject<AddressInfo> (infoDecrypt);
                // Code 1007 sets transcodingType to 1 on the current video and switches to the UPS
                // path.
                if (playInfo != null && playInfo.code == 1007)
                { //阿里播放直接播放母片了
                    m_video.data.transcodingType = 1;
                    //强制左右
                    GetInfoAndPlay(m_video);
                    return;
                }

                // Choice when hd3 exists: if the source width and height both exceed 3000, try
                // hd2, then hd, then sd; otherwise play hd3. Without hd3, the order is hd2, hd,
                // sd.
                if (playInfo != null && playInfo.result != null)
                {
                    //阿里播放配置和优酷的不一样，
                    //   1、如果是大于3K大屏用4k，hd2而不播放 hd3
                    //   2、如果是小于3K,用hd3
                    //  hd3 2048 hd2 1080p hd 720p sd 480p
                    if (playInfo.result.hd3 != null)
                    {
                        // Example: 4096x4096 takes the hd2 branch; 3840x2160 fails the height test
                        // and plays hd3.
                        if (CurrentPlayVideo.data.width > 3000 && CurrentPlayVideo.data.height > 3000)
                        {
                            if (playInfo.result.hd2.path != null)
                            {
                                GoPlay(playInfo.result.hd2.path);
                            }
                            else if (playInfo.result.hd.path != null)
                            {
                                GoPlay(playInfo.result.hd.path);
                            }
                            else if (playInfo.result.sd != null)
                            {
                                GoPlay(playInfo.result.sd.path);
                            }
                        }
                        else
                        {
                            GoPlay(playInfo.result.hd3.path);
                        }
                    }
                    else if (playInfo.result.hd2 != null)
                    {
                        GoPlay(playInfo.result.hd2.path);
                    }
                    else if (playInfo.result.hd != null)
                    {
                        GoPlay(playInfo.result.hd.path);
                    }
                    else if (playInfo.result.sd != null)
                    {
                        GoPlay(playInfo.result.sd.path);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }
		}

		/// <summary>
		/// 处理播放信息并播放
		/// </summary>
		/// <param name="info">Info.</param>
		private void DealInfoAndPlay (string info)
		{
			// A null parse stops here; otherwise segURLs is replaced by the m3u8_hd list and the
			// segment at the current seg index is played.
			playInfo = LitJson.JsonMapper.ToObject<PlayInfo> (info);
			if (playInfo == null) {
				return;
			}
			segURLs = GetVideoPath.getUrl (playInfo, "m3u8_hd");
            GoPlay (segURLs [seg]);
		}
	
		/// <summary>
		/// 播放本地视频
		/// </summary>
		void PlayLocal ()
		{
            if (File.Exists(m_video.videoID.Replace("file://", string.Empty)))
            {
                movieCtrl.Load(segURLs[seg]);
            }
            else {
                Debug.LogError("file not exist:" + m_video.videoID);
            }
		}

		/// <summary>
		/// 开始加载中
		/// </summary>
		public void ShowLoading ()
		{
            // Only shows when PlayVideo set showLoading. For non-VIP users, paid values 1 and 2
            // map to play types 1 and 2 and anything else to 0; VIP users always get 0. The view
            // is skipped when local categories are in use or an error was already recorded.
            if (showLoading)
            {
                ContentItemVO video = m_video;
                int playType = 0;

                if (!GalnetixUserManager.Instance.isVIP)
                {
                    if (video.data.paid == 1)
                    {
                        playType = 1;
                    }
                    else if (video.data.paid == 0)
                    {
                        playType = 0;
                    }
                    else if (video.data.paid == 2)
                    {
                        playType = 2;
                    }
                }
                else
                {
                    playType = 0;
                }

                if (!GalnetixDataManager.useLocalCategory && !isError)
                {
                    LoadingView.ShowLoadingView(playType);
                }
            }
        }
		/// <summary>
		/// Clears the error flag and rebinds the end and buffering callbacks on every play,
		/// including segment and retry paths that come through here.
		/// </summary>
		public void GoPlay (string url)
		{
            isError = false;
            movieCtrl.OnEnd = OnEnd;
            movieCtrl.OnBufferingStart = OnBufferingStart;
            movieCtrl.OnBufferingEnd = OnBufferingEnd;
            int seekpos = 0;

            //判断是否运营商
            if (!LorsaNexNetworkManager.Instance.shouldPlay())
            {
                return;//显示运营商窗口，用户自己决定是否现在播放
            }
            // If the carrier-network check stops playback earlier, the loading view never appears.
            ShowLoading();
            // Start-position sources, in priority order: local library uses PlayerPrefs; a native
            // video uses data.seek; live uses the replay offset or 0; everything else uses the
            // history percent, then the server's last quit time.
            if (m_video != null && m_video.isLocalVideo)
            {//拖到播放位置
                // The key is the MD5 of the stored bare path, the same key
                // SaveLocalVideoSeekPostion writes from localVideoInfo.videoPath; a missing key
                // yields 0.
                seekpos = PlayerPrefs.GetInt(CommonUtils.MD5Encrypt(segURLs[seg]), 0);
                GoPlayWithSeekPosition(url, seekpos);

            }
            else if (m_video.data.isFromNative)
            {//拖到播放位置
                seekpos = m_video.data.seek;
                GoPlayWithSeekPosition(url, seekpos);
            }
            else if (m_video.isLive || m_video.isLiveHouse)
            {//已开播直播视频的拖到播放位置
                if (m_video.isRepeated)
                {//如果是重播, 播放直播过去了的时间points
                    // pastTime is multiplied by 1000 to match the millisecond seek unit, the same
                    // unit GetPlaySeconds divides back out.
                    GoPlayWithSeekPosition(url, m_video.pastTime * 1000);
                }
                else
                {
                    GoPlayWithSeekPosition(url, 0);
                }
            }
            else
            {
                //1 先获取视频详情界面带过来的播放历史
                if (m_video.history != null && m_video.history.percent > 0)
                {
                    // Example: percent 0.5 and duration 600 give 0.5 × 600 × 1000 = 300000 ms.
                    seekpos =(int) (m_video.history.percent * m_video.duration * 1000);
                    GoPlayWithSeekPosition(url, seekpos);
                    return;
                }
                //查询个人中心详情界面(歌曲详情，电影详情)的播放历史
                HttpAPIManager.GetLastPlayTime(m_video.data.id, delegate (string data)
                {
                    if (string.IsNullOrEmpty(data))
                    {
                        GoPlayWithSeekPosition(url, 0);
                        return;
                    }
                    string dataDecrypt = HttpAPIManager.DesDecryptFromServer(data);
                    if (string.IsNullOrEmpty(dataDecrypt))
                    {
                        GoPlayWithSeekPosition(url, 0);
                        return;
                    }
                    try
                    {
                        HttpResponseWithResult<ResultsPlayLastQuitTime> playBackInfo = LitJson.JsonMapper.ToObject<HttpResponseWithResult<ResultsPlayLastQuitTime>>(dataDecrypt);

                        // lastQuit is multiplied by 1000 to get milliseconds.
                        GoPlayWithSeekPosition(url, playBackInfo.result.lastQuit * 1000);
                    }
                    catch (Exception)
                    {
                        GoPlayWithSeekPosition(url, 0);
                        return;
                    }
                }, delegate (string data)
                {
                    GoPlayWithSeekPosition(url, 0);
                });
            }
        }

        private void GoPlayWithSeekPosition(string url, int seekpos)
        {
            if(CurrentPlayVideo.duration!=0 && seekpos / 1000 / CurrentPlayVideo.duration > 0.95)
            {
                ResetLocalVideoSeekPostion();
                seekpos = 0;
            }
            //试看视频，并判断是否为按时间试看
            if (!GalnetixUserManager.Instance.isVIP && CurrentPlayVideo.data.paid == 1 && !string.IsNullOrEmpty(CurrentPlayVideo.data.GetOrSetTryType) && CurrentPlayVideo.data.GetOrSetTryType.Equals("time"))
            {//按时试看从头开始播放吧
                // A non-VIP user on a paid (1) video with a "time" trial type always starts from
                // 0, overriding any saved position.
                seekpos = 0;
            }
            Debug.Log("go play :" + url + "\nseekpos = " + seekpos);
            // The seek position is set on the controller before Load, so the load starts from it.
            movieCtrl.SetSeekPosition(seekpos);
            SelectScreen(m_video);
            // Only local-library videos with isParanoma 3 render through a render texture; every
            // other load clears the flag, so it does not carry over.
            if (m_video.isLocalVideo && m_video.isParanoma == 3)
            {
                movieCtrl.useRenderTexture = true;
            }
            else
            {
                movieCtrl.useRenderTexture = false;
            }
            movieCtrl.Load(url, CurrentPlayVideo.needSpatialAudio, CurrentPlayVideo.needSwitchStream);
            // The flag tells the report whether this load resumes from a saved position.
            DataReportAdapter.Instance.ReportVideoPlayLoadEvent(seekpos > 0);
            // Starts the network-error timer: the first notice comes after 15 s, and ShowNetError
            // schedules a second one 15 s later. OnVideoReady cancels both.
            Invoke("ShowNetError", 15.0f);
            // The ready, first-frame and error callbacks are assigned after Load on every call.
            movieCtrl.OnReady = OnVideoReady;
            movieCtrl.OnVideoFirstFrameReady = OnFirstFrameReady;
            movieCtrl.OnVideoError = OnErrorVideo;
        }

        /// <summary>
        /// Stops the controller only; screen and flags are left as they are.
        /// </summary>
        public void stopLive()
        {
            movieCtrl.Stop();
        }

        void ShowNetError()
        {
            // Chained so the second-stage notice appears 30 s after the load if the video never
            // becomes ready.
            LoadingView.ShowNetError();
            Invoke("ShowNetErrorSecond", 15f);
        }

        void ShowNetErrorSecond()
        {
            LoadingView.ShowNetErrorSecond();
        }
        /// <summary>
		/// 当视频准备OK播放前做一些事
		/// </summary>
        private void OnVideoReady()
        {
            Debug.Log("=================On video ready");
            // Timers are cancelled before the page check, so a video that becomes ready off the
            // player page still produces no network-error notices.
            CancelInvoke("ShowNetError");
            CancelInvoke("ShowNetErrorSecond");
            // If neither the player page nor the live-trailer page is on top, the video is never
            // started.
            if (!PLAY_SCENE && !PLAY_LIVE_TRAILER_SCENE)
            {
                Debug.LogError("if here, maybe OnVideoReady in main scene");
                return;
            }
            movieCtrl.Play();
            // The duration is sent in whole seconds (milliseconds / 1000).
            WelriRex.ApplicationFacade.Instance.SendNotification("LIVE_DURATION", movieCtrl.GetDuration() / 1000);
            // The UV mapping is fitted to the decoded frame size, not the size from metadata.
            screenManager.ResetUVOnVideoReady(movieCtrl.GetVideoWidth(), movieCtrl.GetVideoHeight());
            //对视频库的视频，需要校正宽高
            if (CurrentPlayVideo.isMovieLibraryVideo && movieCtrl.GetVideoWidth() != 0 && movieCtrl.GetVideoHeight() != 0)
            {
                // Library metadata sizes are replaced by the decoded size, and the screen is
                // re-selected so the 21:9 check and layout use the real frame.
                CurrentPlayVideo.data.width = movieCtrl.GetVideoWidth();
                CurrentPlayVideo.data.height = movieCtrl.GetVideoHeight();
                SelectScreen(CurrentPlayVideo);
            }
		}

		/// <summary>
		/// 第一帧准备好了
		/// </summary>
		void OnFirstFrameReady ()
		{
			Debug.Log ("=================On first frame ready >>>>>    ");
            // The screen is revealed only at the first frame, so earlier loading does not show a
            // blank or stale image.
            GalnetixScreenManager.Instance.ShowScreen ();
			// A new vv_id is generated for each first frame, including replays of the same video.
			GalnetixUtReportManager.vv_id = CommonUtils.GenerateVV_ID (CurrentPlayVideo.videoID);
 
			screenManager.OnVideoStart (); 

            //隐藏loading Gif
            PLAYING = true;
            LoadingView.Hidden ();
			// Start stamp in Unix seconds, read and cleared by GetPlayTimeMicrosecondsForReport.
			reportPlaytimeStart = CommonUtils.currentUnixTimeNumber ();

			GalnetixReportManager.SetStartTime ();
			TheaterStateCtrlManager.TherterLightHalfOn_FirstFrameReady ();
            // Needs a GalnetixReticle in the scene; the lookup runs on every first frame.
            UnityEngine.Object.FindObjectOfType<GalnetixReticle>().Hide();
            DataReportAdapter.Instance.ReportVideoPlaySuccess();
            DataReportAdapter.Instance.ReportVideoPlayLoadingTime();

            WelriRex.ApplicationFacade.Instance.SendNotification ("ON_FIRST_FRAME_READY");
			// The duration is sent again now that the first frame is decoded.
			WelriRex.ApplicationFacade.Instance.SendNotification ("LIVE_DURATION", movieCtrl.GetDuration () / 1000);
		}

		/// <summary>
		/// 获取播放时间
		/// </summary>
		/// <returns>The play time microseconds for report.</returns>
		public int GetPlayTimeMicrosecondsForReport ()
		{
			// Returns 0 when no first frame was stamped. The stamp is consumed, so a second call
			// returns 0. Example: start 1000, end 1045 gives 45 × 1000 = 45000.
			if (reportPlaytimeStart == 0) {
				return 0;
			}
			int reportPlaytimeEnd = CommonUtils.currentUnixTimeNumber ();
			int playtimeLenth = reportPlaytimeEnd - reportPlaytimeStart;
			reportPlaytimeStart = 0;
			return playtimeLenth * 1000;
		}
		/// <summary>
		/// 视频播放出错
		/// </summary>
		public void OnErrorVideo (MediaPlayerCtrl.MEDIAPLAYER_ERROR errorCode , MediaPlayerCtrl.MEDIAPLAYER_ERROR errorCodeExtra)
		{
			// Any playback error clears the saved position of a local-library video, so the next
			// attempt starts at 0.
			ResetLocalVideoSeekPostion ();
			Debug.LogError ("error:" + errorCode + "!!!!!!"+"ercode Extra:" + errorCodeExtra);
            // The report variant depends on whether the first frame had already set PLAYING.
            if (PLAYING)
            {
                DataReportAdapter.Instance.ReportVideoPlayErrorDuringPlay(errorCode+"|"+ errorCodeExtra );
            }
            else
            {
                DataReportAdapter.Instance.ReportVideoPlayErrorBeforePlay(errorCode+ "|" + errorCodeExtra);
            }

            // A parser error shows the unsupported-format toast once; isError suppresses repeats
            // and makes ShowLoading skip the loading view.
            if (errorCodeExtra == MediaPlayerCtrl.MEDIAPLAYER_ERROR.MEDIA_ERROR_EXTRA_Parser)
            {
                if (CurrentPlayVideo != null && isError == false)
                {
                    GalnetixToast.Show("播放失败，暂时不支持此格式", 2f);
                    isError = true;
                }
            }

            // Decoder-initialisation and dropped-frame errors split by source. Local, live and
            // live-house videos hide loading and toast once; others send the error code and video
            // ID to the plugin.
            if (errorCode == MediaPlayerCtrl.MEDIAPLAYER_ERROR.MEDIA_ERROR_DECODER_INITIALIZATION_FAILED || errorCode == MediaPlayerCtrl.MEDIAPLAYER_ERROR.MEDIA_ERROR_DROPPED_FRAMES
                 || errorCodeExtra == MediaPlayerCtrl.MEDIAPLAYER_ERROR.MEDIA_ERROR_EXTRA_DecoderInitialization)
            {//解码失败或者视频丢失时，抛给CDK交回给SDK播放兼容
                if (m_video != null)
                {
                    if (m_video.isLocalVideo || m_video.isLocal || m_video.isLive || m_video.isLiveHouse)
                    {//本地视频播放，不抛用CDK去播放
                        LoadingView.Hidden();
                        if (isError == false)
                        {
                            GalnetixToast.Show("视频播放出错啦", 2f);
                            isError = true;
                        }
                    }
                    else
                    {//提交dsn码率流出错，去播放dsn的其他码率
                        GalnetixPlugin.Instance.sendErrorMsg((int)errorCode, m_video.videoID);
                        isError = true;
                    }
                }   
            }
        }

		/// <summary>
		/// 视频播放加载中开始
		/// </summary>
		public void OnBufferingStart ()
		{
			LoadingView.ShowNetSpeekTrue ();
            DataReportAdapter.Instance.ReportVideoPlayBufferStart();
		}

		/// <summary>
		/// 视频播放加载中结束
		/// </summary>
		public void OnBufferingEnd ()
		{
			LoadingView.ShowNetSpeekFalse ();
		}

		/// <summary>
		/// 当前视频当前分段视频播放结束
		/// </summary>
		public void OnEnd ()
		{

			// Runs at the end of each segment, not only at the end of the whole video.
			UnityEngine.Debug.LogError ("OnVideoEnd Next");
			if (isError) {
				UnityEngine.Debug.LogError ("OnVideoEnd !!!!!!ercode");
			}
			// Example: with 3 segments and seg 0, segment 1 is loaded; at seg 2 the video is
			// finished. The next segment is loaded directly, without the GoPlay seek and loading
			// steps.
			if (segURLs.Count - 1 > seg) { //还有下一分段
				seg++;
				movieCtrl.Load (segURLs [seg]);
			} else {

				// Reports go out only if a first frame was shown, so a video that failed before
				// playing ends without history reports.
				if (PLAYING ) {
                    GalnetixReportManager.ReportProPlayLog(null, null);
                    GalnetixReportManager.ReportPlayHistory (null);
                    GalnetixReportManager.ReportPlayHistoryOldVersion();
                    UnityEngine.Debug.Log("=====Onend END_PLAY_VIDEO");
                    WelriRex.ApplicationFacade.Instance.SendNotification("END_PLAY_VIDEO", true);
                }

				//下次进来不需要这个状态
				PLAYING = false;
			}
			// Runs after every segment end too, clearing the saved local-library position.
			ResetLocalVideoSeekPostion ();
		}

        /// <summary>
        /// 判断视频宽高比是否接近21:9（上下格式时按半宽再判断一次）
        /// </summary>
        /// <param name="video"></param>
        /// <returns></returns>
        private bool ComputeIsScreen219(ContentItemVO video)
        {
            // Only isParanoma 3 videos are checked; zero width or height returns false.
            if(video.isParanoma != 3)
            {
                return false;
            }

            int width = video.data.width;
            int height = video.data.height;
            if(width == 0 || height == 0)
            {
                UnityEngine.Debug.Log("=====ComputeIsScreen219 0 " + width + "|"+height);
                return false;
            }

            float scale = (float)width / (float)height;

            // Example: 1920x822 gives 2.336, within 0.2 of 21/9 (about 2.333), so it is true;
            // 1920x1080 gives 1.778 and is false.
            if (Mathf.Abs(scale - 21.0f / 9.0f) < 0.2f)
            {
                return true;
            }

            // For threeD 3, the width is halved and tested again. Example: 3840x822 gives 4.67 and
            // fails, but the half width gives 2.336 and passes.
            if (video.threeD == 3)
            {
                width = width / 2;
                scale = (float)width / (float)height;
                if (Mathf.Abs(scale - 21.0f / 9.0f) < 0.2f)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 选择屏幕类型
        /// </summary>
		void SelectScreen(ContentItemVO video)
        {

            // A live video while the live preview page is on top gets the trailer screen;
            // everything else uses the normal selection.
            if (video.isLive && WelriRex.WelriRexPage.IsTopPage<PageLivePreview>())
            {
                screenManager.SelectLivePreviewTrailerScreen(video, ComputeIsScreen219(video));
            }
            else
            {
                screenManager.SelectScreen(video, ComputeIsScreen219(video));
            }
            	
			//调整播放界面当前的屏幕
			screenManager.ModifyScreenOffset (new Vector3 (m_video.LeftCamOffset_x, m_video.LeftCamOffset_y, 0));
		}
        /// <summary>
        /// 停止播放时调用，避免屏幕残留黑块
        /// </summary>
        public static void HideScreen()
        {
            // The screen is hidden and then switched to black.
            screenManager.HideScreen();
            ChangeScreenToBlack();
        }

        public static void ChangeScreenToBlack()
        {
            screenManager.ChangeCurrentScreenToBlack();
        }
        /// <summary>
        /// 视频播放进度秒数
        /// </summary>
        /// <returns></returns>
        public int GetPlaySeconds ()
		{
			// Returns whole seconds: the controller's millisecond position divided by 1000,
			// truncated; 0 when there is no controller.
			if (movieCtrl == null) {
				return 0;
			}
			return movieCtrl.GetSeekPosition () / 1000;
		}

        /// <summary>
        /// 倒计时播放
        /// </summary>
        public void countDownNextVideo()
        {
            // The next video plays 8 s later unless cancelCountDownNextVideo runs first.
            Invoke("playNextVideo", 8f);
        }
        /// <summary>
        /// 取消倒计时播放
        /// </summary>
        public void cancelCountDownNextVideo()
        {
            CancelInvoke("playNextVideo");
        }
        /// <summary>
        /// 倒计时报放
        /// </summary>
        public void playNextVideo()
        {
            // Only sends the notification; a listener must start the next video.
            WelriRex.ApplicationFacade.Instance.SendNotification("NEXT_VIDEO");
        }
        /// <summary>
        /// 循环播放
        /// </summary>
        public void playCurrentVideo()
        {
            WelriRex.ApplicationFacade.Instance.SendNotification("CURRENT_VIDEO");
        }
        /// <summary>
        /// 返回首页
        /// </summary>
        public void goBackHome()
        {
            WelriRex.ApplicationFacade.Instance.SendNotification("STOP_VIDEO_AND_GOHOME");
        }
        /// <summary>
        /// 电影或电影库系列
        /// </summary>
        /// <returns></returns>
        public bool isMovieOrMovieLibrarySeries()
        {
            // Returns false when no current video is set.
            if (m_video != null)
            {
                return m_video.isMovieOrMovieLibrarySeries;
            }
            return false;
        }
        ///获取直播视频流
        public void GetLiveStream(string videoID)
        {
            // retry is zeroed after sending, giving this lookup a fresh set of five attempts.
            HttpAPIManager.GetLiveStream(videoID, DealLiveStreamInfo, LiveStreamRequestError);
            retry = 0;
        }
        /// <summary>
        /// 处理处播视频流播放信息
        /// </summary>
        /// <param name="info">Info.</param>
        private void DealLiveStreamInfo(string info)
        {
            // The decrypted payload is logged. A parsed result with no data shows a load-failed
            // toast; a null parse does nothing.
            string infoDecrypt = HttpAPIManager.DesDecryptFromServer(info);
            Debug.Log("JsonInfo :" + infoDecrypt);

            LiveStreamInfo playInfo = LitJson.JsonMapper.ToObject<LiveStreamInfo>(infoDecrypt);

            if (playInfo != null)
            {
                if (playInfo.data == null)
                {
                    GalnetixToast.Show("加载失败", 2f);
                }
                else {
                    GoPlay(playInfo.data.stream);
                }
            }
        }
        /// <summary>
        /// 获取直播视频流错误处理
        /// </summary>
        /// <param name="error"></param>
        public void LiveStreamRequestError(string error)
        {
            retry++;
            if (retry < 5)
            {
                // Retries use the current video's ID rather than the argument of the original
                // call.
                HttpAPIManager.GetLiveStream(m_video.videoID, DealLiveStreamInfo, LiveStreamRequestError);
            }
            else
            {
                Debug.LogError("GetLiveStream error dead!" + error);
            }
            Debug.LogError("GetLiveStream error::" + error);
        }
        /// <summary>
        /// 开启时间线
        /// </summary>
        public void startLiveDetailTime()
        {
            // Cancelling first keeps repeated starts from stacking pollers. The first poll runs at
            // once and then every 60 s.
            CancelInvoke("GetLiveStatus");
            InvokeRepeating("GetLiveStatus", 0.0f, 60.0f);
        }
        /// <summary>
        /// 关闭时间线
        /// </summary>
        public void stopLiveDetailTime()
        {
            // Also stops a running countdown.
            CancelInvoke("GetLiveStatus");
            CancelInvoke("CountDown");

        }
        /// <summary>
        /// 获取直播状态
        /// </summary>
        public void GetLiveStatus()
        {
            // During playback, the current play position in seconds is sent, with at least 1.
            // Otherwise repeateTime (60) is sent, the same as the poll interval.
            if (m_video.liveStatus == ContentItemVO.LIVE_PLAYBACK)
            {
                liveseconds = GetPlaySeconds() == 0 ? 1 : GetPlaySeconds();     //直播回放
            }
            else
            {
                liveseconds = repeateTime; //直播中
            }
            // The status is sent as its numeric string. Success is broadcast by DealLiveStatus;
            // failures go to LiveStatusRequestError.
            HttpAPIManager.GetLiveStatus(m_video.videoID, m_video.liveStatus.ToString(), liveseconds.ToString(), DealLiveStatus, LiveStatusRequestError);
            retry = 0;
        }
        private void DealLiveStatus(string info)
        {
            string infoDecrypt = HttpAPIManager.DesDecryptFromServer(info);
            LiveStatusInfo statusInfo = LitJson.JsonMapper.ToObject<LiveStatusInfo>(infoDecrypt);
            if (statusInfo != null && statusInfo.result != null)
            {
                // Only a parsed result with a non-null result field is broadcast; anything else is
                // ignored.
                WelriRex.ApplicationFacade.Instance.SendNotification("LIVE_STATUS_OBSERVE", statusInfo.result.liveStatus);
            }
            else
            {
            }
        }
        /// <summary>
        /// 获取直播状态错误处理
        /// </summary>
        /// <param name="error"></param>
        public void LiveStatusRequestError(string error)
        {
            retry++;
            if (retry < 5)
            {
                // Retries resend the same status and seconds values computed by the failed call.
                HttpAPIManager.GetLiveStatus(m_video.videoID, m_video.liveStatus.ToString(), liveseconds.ToString(), DealLiveStatus, LiveStatusRequestError);
            }
            else
            {
                Debug.LogError("DealLiveStatus error dead!" + error);
            }
            Debug.LogError("DealLiveStatus error::" + error);
        }
        /// <summary>
        /// 播放直播预览视频
        /// </summary>
        /// <param name="videoID">相关预览视频vid</param>
        public void GetLiveVideoDetail(int onlStatus, string videoID)
        {
            // onlStatus is not used; only videoID is requested.
            HttpAPIManager.GetLiveVideoDetail(videoID, DealLiveDetailInfo, LiveDetailRequestError);
            retry = 0;
        }
        private void DealLiveDetailInfo(string info)
        {
            string infoDecrypt = HttpAPIManager.DesDecryptFromServer(info);
            ContentItemVO videoDetail = LitJson.JsonMapper.ToObject<ContentItemVO>(infoDecrypt);

            if (videoDetail != null)
            {
                // The detail is marked live before START_PLAY_VIDEO so listeners handle it as a
                // live item.
                videoDetail.isLive = true;
                WelriRex.ApplicationFacade.Instance.SendNotification("START_PLAY_VIDEO", videoDetail);
            }
        }
        /// <summary>
        /// 获取直播相关视频错误处理
        /// </summary>
        /// <param name="error"></param>
        public void LiveDetailRequestError(string error)
        {
            retry++;
            if (retry < 5)
            {
                // Retries use m_video's ID, not the videoID passed to GetLiveVideoDetail.
                HttpAPIManager.GetLiveVideoDetail(m_video.videoID, DealLiveDetailInfo, LiveDetailRequestError);
            }
            else
            {
                Debug.LogError("GetLiveStream error dead!" + error);
            }
            Debug.LogError("GetLiveStream error::" + error);
        }
        /// <summary>
        /// 开启直播预告倒计时
        /// </summary>
        /// <param name="countDown"></param>
        public void startLiveCountDownTimer(long countDown)
        {
            // Any running countdown is replaced and isOver cleared. Example: countDown 3 ticks at
            // 0, 1 and 2 s, sending 2, 1 and 0; the tick at 3 s finds 0 and ends the countdown.
            CancelInvoke("CountDown");
            isOver = false;
            fixedTime = countDown;
            InvokeRepeating("CountDown", 0.0f, 1.0f);
        }
        private void CountDown()
        {
            // Each tick sends the remaining seconds in two formats joined by "|".
            if (!isOver && fixedTime > 0)
            {
                fixedTime--;
                WelriRex.ApplicationFacade.Instance.SendNotification("LIVE_COUNT_DOWN", CommonUtils.formatToSpritTime(fixedTime) + "|" + CommonUtils.formatToFullTime(fixedTime));
            }
            else
            {
                // When the countdown ends or setStop is called, live videos get one status
                // request. Live houses get a status request, the loading view and a request to
                // hide the waiting room.
                CancelInvoke("CountDown");
                if (m_video.isLive)
                {
                    GetLiveStatus();
                }
                else if (m_video.isLiveHouse)
                {
                    GetLiveHouseStatus();
                    LoadingView.ShowLoadingView();
                    WelriRex.ApplicationFacade.Instance.SendNotification("HIDE_WAITING_ROOM");

                }

            }
        }

        /// <summary>
        /// 保存视频跳转进度时间
        /// </summary>
        public void SaveLocalVideoSeekPostion()
        {
            // Does nothing unless a local-library video with its data and local info is current.
            ContentItemVO video = CurrentPlayVideo;
            if (video == null)
            {
                return;
            }
            if (video.isLocalVideo)
            {
                ContentData data = video.data;
                if (data != null)
                {
                    LocalVideoInfo localVideoInfo = data.localVideoInfo;
                    if (localVideoInfo != null)
                    {

                        // The key is the MD5 of videoPath, the same key GoPlay reads. The value is
                        // whole play seconds × 1000, so precision is whole seconds.
                        PlayerPrefs.SetInt(CommonUtils.MD5Encrypt(localVideoInfo.videoPath), LorsaNexManager.Instance.GetPlaySeconds() * 1000);
                    }
                }

            }
        }


        /// <summary>
        /// 移除视频进度时间
        /// </summary>
        public void ResetLocalVideoSeekPostion()
        {
            ContentItemVO video = CurrentPlayVideo;
            if (video == null)
            {
                return;
            }
            if (video.isLocalVideo)
            {
                ContentData data = video.data;
                if (data != null)
                {
                    LocalVideoInfo localVideoInfo = data.localVideoInfo;
                    if (localVideoInfo != null)
                    {

                        // Writing 0 rather than deleting the key makes GoPlay read a start
                        // position of 0.
                        PlayerPrefs.SetInt(CommonUtils.MD5Encrypt(localVideoInfo.videoPath), 0);
                    }
                }
            }
        }


        #region 关闭直播倒计时(直播预告等待页面)

        private void setStop()
		{
			// The next CountDown tick then takes the finishing branch even if time remains.
			isOver = true;
		}

        /// <summary>
        /// 获取直播屋最新视频详情
        /// </summary>
        public void GetLiveHouseNewestDetail()
        {
            // Does nothing when live houses are disabled in the global config.
            if (!GlobalConfig.ShowLivehouse)
            {
                return;
            }
            HttpAPIManager.GetLiveHouseNewestDetail(LiveHouseNewestDetail, LiveHouseNewestDetailRequestError);
            retry = 0;
        }
        private void LiveHouseNewestDetail(string info)
        {
            string infoDecrypt = HttpAPIManager.DesDecryptFromServer(info);
            HttpResponseWithResult<ContentItemVO> videoDetail = LitJson.JsonMapper.ToObject<HttpResponseWithResult<ContentItemVO>>(infoDecrypt);

            // Only a result with a videoID is used, and it is broadcast only while the
            // waiting-room page is on top.
            if (videoDetail != null && videoDetail.result != null && videoDetail.result.videoID != null)
            {
                if (LIVE_HOUSE_SCENE)
                {
                    WelriRex.ApplicationFacade.Instance.SendNotification("UPDATE_LIVE_HOUSE_INFO", videoDetail.result);
                }
                else
                {

                }
            }
            else
            {
            }
        }

        public void LiveHouseNewestDetailRequestError(string error)
        {
            retry++;
            if (retry < 5)
            {
                HttpAPIManager.GetLiveHouseNewestDetail(LiveHouseNewestDetail, LiveHouseNewestDetailRequestError);
            }
            else
            {
                Debug.LogError("GetLiveHouseNewestDetail error dead!" + error);
            }
            Debug.LogError("GetLiveHouseNewestDetail error::" + error);
        }


        /// <summary>
        /// 开启时间线
        /// </summary>
        public void startLoopLiveHouseStatus()
        {
            CancelInvoke("GetLiveHouseStatus");
            // Polls at once and then every 5 s; a repeated start replaces the existing poller.
            InvokeRepeating("GetLiveHouseStatus", 0.0f, 5.0f);
        }
        /// <summary>
        /// 关闭时间线
        /// </summary>
        public void stopLoopLiveHouseStatus()
        {
            CancelInvoke("GetLiveHouseStatus");
            // Also stops a running countdown.
            CancelInvoke("CountDown");

        }
        /// <summary>
        /// 轮询直播状态，提醒用户进行开启
        /// </summary>
        public void GetLiveHouseStatus()
        {
            // Sends the current live-house status with the video ID; failures retry through
            // LiveHouseStatusError.
            HttpAPIManager.GetLiveHouseStatus(m_video.videoID, m_video.liveHouseStatus.ToString(), LiveHouseStatusOk, LiveHouseStatusError);
            retry = 0;
        }
        private void LiveHouseStatusOk(string info)
        {
            string infoDecrypt = HttpAPIManager.DesDecryptFromServer(info);
            LiveHouseStatusInfo statusInfo = LitJson.JsonMapper.ToObject<LiveHouseStatusInfo>(infoDecrypt);
            if (statusInfo != null && statusInfo.result != null)
            {
                // Only a parsed result with a non-null result field is broadcast.
                WelriRex.ApplicationFacade.Instance.SendNotification("LIVE_HOUSE_STATUS_OBSERVE", statusInfo.result.status);
            }
            else
            {
            }
        }
        public void LiveHouseStatusError(string error)
        {
            retry++;
            if (retry < 5)
            {
                HttpAPIManager.GetLiveHouseStatus(m_video.videoID, m_video.liveHouseStatus.ToString(), LiveHouseStatusOk, LiveHouseStatusError);
            }
            else
            {
                Debug.LogError("DealLiveStatus error dead!" + error);
            }
            Debug.LogError("DealLiveStatus error::" + error);
        }

        /// <summary>
        /// 直播屋等待界面，直播预告结束后，当倒计时为0时，轮询获取直播屋最新状态
        /// </summary>
        public void startCountDown()
        {
            CancelInvoke("GetLiveHouseCountDown");
            // Polls at once and then every 2 s until stopCountDown.
            InvokeRepeating("GetLiveHouseCountDown", 0.0f, 2f);
        }
        public void stopCountDown()
        {
            CancelInvoke("GetLiveHouseCountDown");
        }
        public void GetLiveHouseCountDown()
        {
            HttpAPIManager.GetLiveHouseNewestDetail(LiveHouseCountDownOK, LiveHouseCountDownError);
            retry = 0;
        }
        private void LiveHouseCountDownOK(string info)
        {
            string infoDecrypt = HttpAPIManager.DesDecryptFromServer(info);
            HttpResponseWithResult<ContentItemVO>  videoDetail = LitJson.JsonMapper.ToObject<HttpResponseWithResult<ContentItemVO>>(infoDecrypt);

            if (videoDetail != null && videoDetail.result != null && videoDetail.result.videoID != null)
            {
                // A match restarts startLiveCountDownTimer with the returned countDown. This poll
                // keeps running, so each successful poll replaces the running countdown.
                if (videoDetail.result.liveHouseStatus == ContentItemVO.LIVE_NOT_READY)
                {
                    //等待接收通知修改直播播放状态为LIVE_PLAYING
                    startLiveCountDownTimer(videoDetail.result.countDown);
                }
            }
        }
        public void LiveHouseCountDownError(string error)
        {
            retry++;
            if (retry < 5)
            {
                // Retries the same newest-detail request with the countdown handlers.
                HttpAPIManager.GetLiveHouseNewestDetail(LiveHouseCountDownOK, LiveHouseCountDownError);
            }
            else
            {
                Debug.LogError("GetLiveHouseNewestDetail error dead!" + error);
            }
            Debug.LogError("GetLiveHouseNewestDetail error::" + error);
        }
        #endregion
	}
}
