/*
 * Base card that subscribes once to its VRInteractiveItem's click, over and out events and turns
 * them into hover hooks and an OnClick callback. It loads the card image and the head icon through
 * the image cache. Each image has its own request-id counter and last-URL field. A load's callback
 * applies its texture only if its id is still the latest, so switching a card quickly to new data
 * never shows an older image. UpdateData stores the content and resets visuals through
 * RestoreDefaultVisualConfig, which the base leaves empty, as it does SetHover and SetUnHover.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace WelriRex
{
    public class BaseCardItem : YKUIParent, ICardItem
    {
        public VRStandardAssets.Utils.VRInteractiveItem YKButton;
        public RawImage YKImage;
        public RawImage YKImageHead;
        public Texture2D YKImageHeadInitImage;
        public Text txt_album_video_count;
        public GameObject txt_album_video_count_bg;
        public Image i_livestatus_playing;
        public Image ImagePlaying;
        public Image i_livestatus_playback;
        public Image i_livestatus_notice;
        public Image YKPlayButton;
        public Text title_left;
        public Text title_right;
        public Text title_local;
        public Text subtitle_left;
        public Text subtitle_right;
        public Text subtext_duration;
        public Text dateTitle;
        public Texture2D textureNext;
        public GameObject Tag_51;
        public GameObject Tag_3D;
        public GameObject Tag_Alubum;
        public System.Action OnClick;
        public ContentItemVO cardData;
        public AudioSource audioSource2D;
        protected int _currentLoadImageRequestId = 0;
        /// <summary>
        /// Starts at 10 and wraps back to 10, so the first head-icon id is 11.
        /// </summary>
        protected int _currentLoadHeadImageRequestId = 10;
        /// <summary>
        /// Guards InitContents so the button events are subscribed only once, even if it is called
        /// before Start; a second subscription would run OnCardClicked twice per click.
        /// </summary>
        bool _isInited = false;

        protected string _currentImgURL;
        protected string _currentIconImgURL;

        void Awake()
        {
        }

        void Start()
        {
            InitContents();
        }

        protected virtual void OnPointerEnter()
        {
            if (YKButton.IsOver)
                SetHover();
        }

        protected virtual void OnPointerExit()
        {
            if (!YKButton.IsOver)
                SetUnHover();
        }

        protected virtual void SetHover()
        {

        }

        protected virtual void SetUnHover()
        {

        }

        protected virtual void OnCardClicked()
        {
            // No click is handled while LorsaNexManager.PLAY_SCENE is set, and the report is sent
            // only when an OnClick handler is attached.
            if (LorsaNex.LorsaNexManager.PLAY_SCENE)
                return;
            if (OnClick != null)
            {
                OnClick();
                GalnetixReportManager.ReportBeltetecGazeHome("play");
            }
        }

        protected int GenNextLoadImageRequestId()
        {
            if (_currentLoadImageRequestId > 2000000000)
            {
                _currentLoadImageRequestId = 0;
            }
            _currentLoadImageRequestId++;
            return _currentLoadImageRequestId;
        }

        protected int GenNextLoadHeadImageRequestId()
        {
            if (_currentLoadHeadImageRequestId > 2000000000)
            {
                _currentLoadHeadImageRequestId = 10;
            }
            _currentLoadHeadImageRequestId++;
            return _currentLoadHeadImageRequestId;
        }

        protected void UpdateCardImg(string url)
        {
            if(string.IsNullOrEmpty(url))
            {
                return;
            }

            if (YKImage == null)
                return;

            // When the URL is the one already shown, bumping the id makes any pending load for
            // another URL be discarded on arrival, and the current texture simply fades in again.
            // _currentImgURL is set only when a load completes, so asking twice for a URL that is
            // still loading starts a second load, and the id check drops the first.
            if (!string.IsNullOrEmpty(this._currentImgURL) && this._currentImgURL.CompareTo(url) == 0)
            {
                GenNextLoadImageRequestId();
                FadeIn();
                return;
            }

            SingletonMono<GalnetixImageCacheManager>.Instance.LoadImageTextureFromCache(url, GenNextLoadImageRequestId(), (Texture2D tex, int requestId) =>
            {
                if (requestId != _currentLoadImageRequestId)
                {
                    Destroy(tex);//loadImageTexture has createTextur use Destory();
                    return;
                }
                if (YKImage != null)
                {
                    YKImage.texture = tex;
                    FadeIn();
                    _currentImgURL = url;
                }
            });
        }

        protected void UpdateIconImg(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return;
            }

            if (YKImageHead == null)
                return;

            // Unlike UpdateCardImg, the same-URL path only invalidates pending loads and does not
            // fade.
            if (!string.IsNullOrEmpty(this._currentIconImgURL) && this._currentIconImgURL.CompareTo(url) == 0)
            {
                GenNextLoadHeadImageRequestId();
                return;
            }
            
            SingletonMono<GalnetixImageCacheManager>.Instance.LoadImageTextureFromCache(url, GenNextLoadHeadImageRequestId(), (Texture2D tex, int requestId) =>
            {
                if (requestId != _currentLoadHeadImageRequestId)
                {
                    Destroy(tex);//loadImageTexture has createTextur use Destory();
                    return;
                }
                if (YKImageHead != null)
                {
                    YKImageHead.texture = tex;
                    // FadeIn animates YKImage's material, not YKImageHead's.
                    FadeIn();
                    _currentIconImgURL = url;
                }
            });
        }

        public virtual void InitContents()
        {
            if (_isInited == false)
            {
                // Replaces any assigned YKButton with the VRInteractiveItem on this same object,
                // so the events come from that component.
                this.YKButton = this.GetComponent<VRStandardAssets.Utils.VRInteractiveItem>();
                this.YKButton.OnClick += OnCardClicked;
                this.YKButton.OnOver += OnPointerEnter;
                this.YKButton.OnOut += OnPointerExit;
                this._isInited = true;
            }
        }

        public virtual void RestoreDefaultVisualConfig()
        {
        }

        public virtual void UpdateData(ContentItemVO data)
        {
            this.cardData = data;
            // The data is stored first, so an override of RestoreDefaultVisualConfig can already
            // read cardData.
            this.RestoreDefaultVisualConfig();
        }

     
        public virtual void FadeOut()
        {
            // Tweens the material's _Lerp value to 0 over GlobalConfig.CARD_FADE_TIME; FadeIn
            // tweens it back to 1 with the mirrored ease.
            Material mat = YKImage.GetComponent<RawImage>().material;
            mat.DOFloat(0f, "_Lerp", GlobalConfig.CARD_FADE_TIME).SetEase(DG.Tweening.Ease.OutQuart);
        }

        public virtual void FadeIn()
        {
            Material mat = YKImage.GetComponent<RawImage>().material;
            mat.DOFloat(1f, "_Lerp", GlobalConfig.CARD_FADE_TIME).SetEase(DG.Tweening.Ease.InQuart);
        }
    }
}
