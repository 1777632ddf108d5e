/*
 * Fills a live-stream card according to its live status (live, trailer or replay) and, on hover,
 * tweens it into an expanded detail view. For a trailer card, when the platform config allows
 * hover playback, the hover can start a preview through LivePreviewPlayerManager, and unhovering
 * or clicking stops it. The static isAllowPreview flag links SetHover, SetUnHover, OnCardClicked
 * and the delayed DelayGetCurrentCardHoverPosition across all live cards. InitContents must run
 * before any hover, because the hover tweens reuse the colors it captures.
 */
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using DG.Tweening;
using System;
using LorsaNex;

namespace WelriRex
{
    /// <summary>
    /// Live-stream card; hovering expands it into a detail panel and can start a trailer preview
    /// after a 0.2 second delay.
    /// </summary>
    public class YKLiveCardItem : BaseCardItem
    {
        
        public GameObject NormalPanel;
        public GameObject HoverPanel;

        public Text HoverTitleText;
        public Text HoverTimeText;
        public Text HoverWatchPeopleNumText;
        public Image HoverAuthorIcon;
        public Text HoverAuthorNameText;
        public Text HoverDetailedText;
        public GameObject BackSeeIconObj;
        public GameObject TrailerIconObj;
        public GameObject LiveIconObj;
        public Text NormalTitleText;
        public Text NormalTimeText;
        public Text NormalWatchPeopleNumText;
        public Image AnimaImageBg;


        public Transform AnimationParent;
        /// <summary>
        /// Static, so it is shared by all live cards; the delayed preview only runs if the most
        /// recent hover on any card allowed it.
        /// </summary>
        public static bool isAllowPreview = false;



        /// <summary>
        /// updateCountDown sets this to the whole seconds elapsed since the start time, not the
        /// time remaining.
        /// </summary>
        private long _leftSeconds;
        private long _startMinute;

        /// <summary>
        /// Captured once in InitContents; the hover tweens keep these RGB values and change only
        /// the alpha.
        /// </summary>
        Color c;
        Color iconColor;
        public override void InitContents()
        {
            base.InitContents();
            HoverPanel.SetActive(false);
            c = HoverAuthorNameText.color;
            iconColor = HoverAuthorIcon.color;
            // The author icon and name start hidden. SetHover activates them and fades them in,
            // while SetUnHover only fades them to zero alpha and leaves them active.
            HoverAuthorIcon.gameObject.SetActive(false);
            HoverAuthorNameText.gameObject.SetActive(false);
			
        }

        //传进来一个时间，更新站内标签
        public string updateCountDown(string beginTimeStr)
        {
            System.DateTime beginTime = Convert.ToDateTime(beginTimeStr);
            System.DateTime nowTime = System.DateTime.Now;

            // Subtracts the start time from now, so the result is positive once the stream has
            // begun. For example, 2 h 5 min 30 s gives 7530 seconds, which shows 2 hours ((7530 -
            // 7200) / 60 = 5) and 5 minutes, and 1500 seconds takes the minutes-only branch with
            // 25.
            System.TimeSpan ts = nowTime.Subtract(beginTime);
            this._leftSeconds = ts.Days * 24 * 3600 + ts.Hours * 3600 + ts.Minutes * 60 + ts.Seconds;

            string result;
            if (this._leftSeconds / 3600 > 0)
            {
                result = "已经开播" + this._leftSeconds / 3600 + "小时" + (this._leftSeconds - this._leftSeconds / 3600 * 3600)/ 60 +"分钟";
            }
            else
            {
                result = "已经开播" + this._leftSeconds / 60 + "分钟";
            }

            return result;

        }

        protected override void SetUnHover()
        {

			HoverPanel.SetActive(false);


            // Reverses SetHover: the background scale returns from 2.65 to 1 and the parent moves
            // from 95.63 back to 0. The fade-out takes 0.4 s, against 0.3 s for the fade-in.
            AnimaImageBg.transform.DOScaleY(1f, 0.1f);
			AnimationParent.DOLocalMoveY (0, 0.2f);
            HoverAuthorNameText.DOColor(new Color(c.r, c.g, c.b, 0f), 0.4f);
            HoverAuthorIcon.DOColor(new Color(iconColor.r, iconColor.g, iconColor.b, 0f), 0.4f);

            // Clearing the shared flag makes any pending DelayGetCurrentCardHoverPosition return
            // without playing.
            isAllowPreview = false;
            stopLivePreview();
        }

        protected override void SetHover()
        {
            HoverAuthorIcon.gameObject.SetActive(true);
            HoverAuthorNameText.gameObject.SetActive(true);
            HoverPanel.SetActive(true);
			AnimationParent.DOLocalMoveY (95.63f, 0.2f);
            HoverAuthorIcon.DOColor(new Color(iconColor.r, iconColor.g, iconColor.b, 1f), 0.3f);
            HoverAuthorNameText.DOColor(new Color(c.r, c.g, c.b, 1f), 0.3f);
            AnimaImageBg.transform.DOScaleY(2.65f,0.1f);

            // A preview is armed only when the item has a live trailer and the platform config
            // enables hover playback; otherwise the flag is cleared.
            if (cardData.hasLiveTrailer && PlatformManager.instance.Config().NeedFeatureCardHoverVideoPlay())
            {
                isAllowPreview = true;
                // The delay allows the hover move to settle before the card position is read;
                // DelayGetCurrentCardHoverPosition checks the flag again in case the gaze has
                // already left.
                Invoke("DelayGetCurrentCardHoverPosition", 0.2f);
            }
            else
            {
                isAllowPreview = false;
            }

        }

        protected override void OnCardClicked()
        {
            // Clicks do nothing while the play scene is active.
            if (LorsaNexManager.PLAY_SCENE)
                return;

            if (OnClick != null)
            {
                OnClick();
                GalnetixReportManager.ReportBeltetecGazeHome("play");

                // Runs after the click handler and the report, so the preview stops once the card
                // has been opened.
                isAllowPreview = false;
                stopLivePreview();

            }
        }

        private void DelayGetCurrentCardHoverPosition()
        {
            // Re-checks the shared flag because the gaze may have left this card, or hovered
            // another, during the 0.2 s delay.
            if (cardData == null || !isAllowPreview) return;

            // Places the preview screen at YKImage's world position and rotation, then plays this
            // card's content.
            if (cardData.data.liveStatus == ContentItemVO.LIVE_NOT_READY && PlatformManager.instance.Config().NeedFeatureCardHoverVideoPlay())
            {
                //直播预告有直播才显示
                SingletonMono<LivePreviewPlayerManager>.Instance.resetScreenPositionAndPlayVideo(YKImage.transform.position, YKImage.gameObject.transform.rotation, YKImage.gameObject, cardData);
            }
        }

        private void stopLivePreview()
        {
            // Uses the same condition as the start path, so the player is hidden only for trailer
            // cards on platforms with hover playback.
            if (cardData.data.liveStatus == ContentItemVO.LIVE_NOT_READY && PlatformManager.instance.Config().NeedFeatureCardHoverVideoPlay())
            {
                //直播预告有直播才显示
                SingletonMono<LivePreviewPlayerManager>.Instance.HideScreenAndStopPlayer(true);
            }
        }

        public override void UpdateData(ContentItemVO data) {
			base.UpdateData (data);

            // A status value of 1 takes the live branch: the viewer count uses the online wording,
            // and the time shows the elapsed text from updateCountDown. A status matching none of
            // the three branches leaves the icons and time text as they were.
            if (data.data.liveStatus == 1)
            {
                /*
                 * 直播中
                 * */

                BackSeeIconObj.SetActive(false);
                TrailerIconObj.SetActive(false);
                NormalWatchPeopleNumText.gameObject.SetActive(true);
                NormalWatchPeopleNumText.text = data.OnlineCountWording();
                NormalTimeText.text = updateCountDown(data.beginTime);
            }
            else if (data.data.liveStatus == ContentItemVO.LIVE_NOT_READY)
            {
                /*
                 * 直播预告
                 * */

                BackSeeIconObj.SetActive(false);
                NormalWatchPeopleNumText.gameObject.SetActive(false);
                TrailerIconObj.SetActive(true);
                // The first 16 characters of the start time string are shown for a trailer and the
                // first 10 for a replay; a shorter string throws.
                NormalTimeText.text = data.beginTime.Substring(0, 16);
            }
            else if (data.data.liveStatus == ContentItemVO.LIVE_PLAYBACK)
            {
                /*
                  * 回放
                  * */
                BackSeeIconObj.SetActive(true);
                TrailerIconObj.SetActive(false);
                NormalWatchPeopleNumText.gameObject.SetActive(true);
                NormalWatchPeopleNumText.text = data.ReplayCountWording();
                NormalTimeText.text = data.beginTime.Substring(0, 10);
            }


			HoverTitleText.text = data.name;
            HoverAuthorNameText.text = data.data.provider;
            HoverDetailedText.text = data.data.intro;
			NormalTitleText.text = data.name;

			
            // A replay count of zero hides the viewer count whatever the live status set earlier.
            if (data.data.replayCount == 0)
            {
                NormalWatchPeopleNumText.gameObject.SetActive(false);
            }
            else
            {
                NormalWatchPeopleNumText.gameObject.SetActive(true);
            }
            
            // YKImage is reset to YKImageHeadInitImage before UpdateCardImg requests the new
            // thumbnail.
            YKImage.texture = YKImageHeadInitImage;
            UpdateProviderImg(data.data.providerPic);
			UpdateCardImg (cardData.videoThumb);
		}


        /// <summary>
        /// Returns early on an empty URL, a missing icon, or a URL equal to _currentIconImgURL.
        /// Each load takes a new id from GenNextLoadHeadImageRequestId, and the callback compares
        /// it with _currentLoadHeadImageRequestId.
        /// </summary>
        protected void UpdateProviderImg(string url)
        {

            if (string.IsNullOrEmpty(url)) return;
            
            if (HoverAuthorIcon == null) return;

            // Skips loading when the icon URL has not changed.
            if (!string.IsNullOrEmpty(_currentIconImgURL) && _currentIconImgURL.CompareTo(url) == 0) return;

            SingletonMono<GalnetixImageCacheManager>.Instance.LoadImageTextureFromCache(url, GenNextLoadHeadImageRequestId(), (Texture2D tex, int requestId) => {

                // Destroys the texture when a newer head-image request has replaced this one.
                if(requestId != _currentLoadHeadImageRequestId){
                    Destroy(tex);
                    return;
                }

                // The sprite covers the whole texture with a centered pivot, and FadeIn runs once
                // it is assigned.
                HoverAuthorIcon.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                FadeIn();
            });
        }

	}
}
