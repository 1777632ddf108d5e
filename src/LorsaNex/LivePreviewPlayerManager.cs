/*
 * Plays a trailer preview on a screen placed over a hovered card. resetScreenPositionAndPlayVideo
 * stops any current preview and records the card and video, then asks UpsManager for a stream.
 * DealUpsInfoPlay takes the first available format's m3u8 URL and hands it to GoPlay, which loads
 * it into movieCtrl and attaches callbacks. When the first frame is ready, the screen is shown,
 * PLAYING is set, background music is paused and the card image is hidden. HideScreenAndStopPlayer
 * reverses all of this. The static PLAYING, m_video and retry fields are shared state across these
 * steps.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
using Galnetix.VRPro.Ups;

namespace LorsaNex
{
    public class LivePreviewPlayerManager : SingletonMono<LivePreviewPlayerManager>
    {

        /// <summary>
        /// This is set true only in OnFirstFrameReady, so it means a frame has actually reached the
        /// screen.
        /// </summary>
        public static bool PLAYING = false;

        public static PlayInfo playInfo;

        public static ContentItemVO m_video;

        public static ContentItemVO CurrentPlayVideo
        {
            get
            {
                return m_video;
            }
        }

        //当前播放器对象
        public GalnetixMovieCtrl movieCtrl;
        //当前播放器的信息
        public GameObject[] ScreenLivePreview;

        /// <summary>
        /// This is the same array as ScreenLivePreview, because Start assigns it to movieCtrl.
        /// </summary>
        public GameObject[] CurrentScreens
        {
            get
            {
                return movieCtrl.m_TargetMaterial;
            }
        }


        void Start()
        {
            movieCtrl = gameObject.GetComponent<GalnetixMovieCtrl>();
            movieCtrl.m_TargetMaterial = this.ScreenLivePreview;
        }

        GameObject currentCardImage = null;
        string currentUrl;
        /// <summary>
        /// The three callbacks are set again on every call, replacing whatever was attached to
        /// movieCtrl before.
        /// </summary>
        public void GoPlay(string url)
        {
            movieCtrl.Load(url, false, false);
            movieCtrl.OnReady = OnVideoReady;
            movieCtrl.OnVideoFirstFrameReady = OnFirstFrameReady;
            movieCtrl.OnEnd = OnEnd;
        }

        private void OnVideoReady()
        {
            // The isAllowPreview check is repeated at both the ready stage and the first-frame
            // stage. A preview disallowed after the request was made is therefore stopped before
            // it shows.
            if (!WelriRex.YKLiveCardItem.isAllowPreview)
            {
                PLAYING = false;
                Hide();
                StopPlayer();
                return;
            }
            movieCtrl.Play();
        }

        void OnFirstFrameReady()
        {
            if (!WelriRex.YKLiveCardItem.isAllowPreview)
            {
                PLAYING = false;
                Hide();
                StopPlayer();
                return;
            }
            this.Show();           
            PLAYING = true;
            if (PlatformManager.instance.Config().NeedFeatureBgm())
            {
                BGMSwitchPanel.Instance.LivePreviewPauseBGM();
            }
            if (currentCardImage != null)
                currentCardImage.SetActive(false);
        }

        /// <summary>
        /// While a preview is playing, the end of the video reloads the same URL, so the trailer
        /// loops. PLAYING then stays false until the reload reaches its first frame again.
        /// </summary>
        public void OnEnd()
        {
            if (PLAYING)
            {
                StopPlayer();
                GoPlay(this.currentUrl);
            }
            PLAYING = false;
        }

        /// <summary>
        /// Passing shouldReport as false skips the play log but still hides the screen, stops
        /// playback, resumes background music and restores the card image.
        /// </summary>
        public void HideScreenAndStopPlayer(bool shouldReport = true)
        {
            if (PLAYING && shouldReport)
            {
                // A play is logged only if a first frame was reached, because PLAYING is not set
                // earlier.
                GalnetixReportManager.ReportProPlayLog(CurrentPlayVideo, typeof(PageTabLive).Name);
            }
            PLAYING = false;
            Hide();
            StopPlayer();

            if (PlatformManager.instance.Config().NeedFeatureBgm())
            {
                BGMSwitchPanel.Instance.LivePreviewPlayBGM();
            }
            if (currentCardImage != null)
                currentCardImage.SetActive(true);
        }

        public void StopPlayer()
        {
            movieCtrl.Stop();
            movieCtrl.UnLoad();
            // Both texture slots are set to black, which replaces whatever frame was last shown on
            // the screens.
            ChangeCurrentScreenToBlack();
        }

        public void ChangeCurrentScreenToBlack()
        {
            if (CurrentScreens != null)
            {
                foreach (GameObject curScreen in CurrentScreens)
                {
                    curScreen.GetComponent<MeshRenderer>().material.mainTexture = Texture2D.blackTexture;
                    curScreen.GetComponent<MeshRenderer>().material.SetTexture("_MainTexUV", Texture2D.blackTexture);
                }
            }
        }

        public void resetScreenPositionAndPlayVideo(Vector3 cardHoverPosition, Quaternion cardRotation, GameObject cardImage, ContentItemVO video)
        {

            // The screen is offset by 0.01 on world z from the card's hover position.
            transform.position = new Vector3(cardHoverPosition.x, cardHoverPosition.y, cardHoverPosition.z + 0.01f);
            transform.rotation = cardRotation;
            if (null == movieCtrl)
            {
                Debug.LogError("Error MovieCtrl is NULL !");
                return;
            }
            if (PLAYING)
            {
                StopPlayer();
                PLAYING = false;
            }
            // currentUrl is filled in again only once a stream URL resolves. Until then, OnEnd
            // would reload an empty URL.
            currentUrl = string.Empty;
            currentCardImage = cardImage;
            m_video = video;
            // The trailerCode is what gets sent to UpsManager as the video ID.
            GetInfoAndPlay(video, video.data.trailerCode);
            GalnetixReportManager.ReportLiveTrailerVodVV("card");
        }

        private void Hide()
        {
            // Only the first screen in the array is toggled. Show works the same way.
            this.CurrentScreens[0].transform.gameObject.SetActive(false);
        }
        private void Show()
        {
            this.CurrentScreens[0].transform.gameObject.SetActive(true);
        }

        /// <summary>
        /// This is the index of the segment that DealInfoAndPlay plays from the parsed list.
        /// </summary>
        public static int seg = 0;
        private static List<string> segURLs = new List<string>();

        string upsVideoID;
        public void GetInfoAndPlay(ContentItemVO video, string videoID = null)
        {
            upsVideoID = videoID;
            UpsManager.Instance.RequestGalnetixUrl(videoID, DealUpsInfoPlay, UpsRequestError);
            retry = 0;
        }

        void DealUpsInfoPlay(UVideoInfo videoInfo)
        {
            string url = string.Empty;
            UStream uVidelsettings;
            // Formats are tried in a fixed priority order: 3gphd, flvhd, mp4hd, mp4hd2, mp4hd3.
            // The first one found supplies the URL.
            if ((uVidelsettings = videoInfo.GetUpsUrlByFormat("3gphd")) != null)
            {
                url = uVidelsettings.m3u8_url;
            }
            else if ((uVidelsettings = videoInfo.GetUpsUrlByFormat("flvhd")) != null)
            {
                url = uVidelsettings.m3u8_url;
            }
            else if ((uVidelsettings = videoInfo.GetUpsUrlByFormat("mp4hd")) != null)
            {
                url = uVidelsettings.m3u8_url;
            }
            else if ((uVidelsettings = videoInfo.GetUpsUrlByFormat("mp4hd2")) != null)
            {
                url = uVidelsettings.m3u8_url;
            }
            else if ((uVidelsettings = videoInfo.GetUpsUrlByFormat("mp4hd3")) != null)
            {
                url = uVidelsettings.m3u8_url;
            }
            // If no format yields a URL, only an error is logged. Nothing plays, and currentUrl
            // keeps its previous value.
            if (string.IsNullOrEmpty(url))
            {
                Debug.LogError("beltetec DealUpsInfoPlay url IsNullOrEmpty");
            }
            else
            {
                GoPlay(url);
                this.currentUrl = url;
            }
        }

        /// <summary>
        /// The counter is shared by both error handlers and reset to zero in GetInfoAndPlay. The
        /// first failure makes it 1 and a new request is sent. The fifth failure makes it 5, and
        /// the handler stops retrying.
        /// </summary>
        static int retry = 0;
        private void UpsRequestError(string errorMsg)
        {
            retry++;
            if (retry < 5)
            {
                UpsManager.Instance.RequestGalnetixUrl(upsVideoID, DealUpsInfoPlay, UpsRequestError);
            }
            else
            {
                Debug.LogError("GetUpsAddressAndPlay error dead!" + errorMsg);
            }
            Debug.LogError("GetUpsAddressAndPlay error::" + errorMsg);
        }

        /// <summary>
        /// Parses the JSON play info and takes segment URLs from the first stream list that is not
        /// null, in the order m3u8_flv, m3u8, m3u8_mp4, m3u8_hd. It then plays the segment at index
        /// seg.
        /// </summary>
        void DealInfoAndPlay(string info)
        {
            playInfo = JsonMapper.ToObject<PlayInfo>(info);
            segURLs.Clear();
            if (playInfo != null)
            {
                if (playInfo.results.m3u8_flv != null)
                {
                    segURLs = GetVideoPath.getUrl(playInfo, "m3u8_flv");
                }
                else if (playInfo.results.m3u8 != null)
                {
                    segURLs = GetVideoPath.getUrl(playInfo, "m3u8");
                }
                else if (playInfo.results.m3u8_mp4 != null)
                {
                    segURLs = GetVideoPath.getUrl(playInfo, "m3u8_mp4");
                }
                else if (playInfo.results.m3u8_hd != null)
                {
                    segURLs = GetVideoPath.getUrl(playInfo, "m3u8_hd");
                }
            }
            // This guard catches a list that is empty or shorter than seg, as well as an empty
            // entry at seg.
            if (segURLs.Count <= seg || string.IsNullOrEmpty(segURLs[seg]))
            {
                Debug.LogError("beltetec livePreview url IsNullOrEmpty");
            }
            else
            {
                GoPlay(segURLs[seg]);
                this.currentUrl = segURLs[seg];
            }
        }

        public void RequestError(string error)
        {
            retry++;
            if (retry < 5)
            {
                // Retries are built from CurrentPlayVideo's trailerCode, so m_video must already
                // be set.
                HttpAPIManager.GetPlayInfo(CurrentPlayVideo.data.trailerCode, DealInfoAndPlay, RequestError);
            }
            else
            {
                Debug.LogError("GetPlayInfo error dead!" + error);
            }
            Debug.LogError("GetPlayInfo error:" + error);
        }
    }

}
