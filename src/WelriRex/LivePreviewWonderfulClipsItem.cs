/*
 * Shows one clip card in a list: the clip's title, a thumbnail loaded asynchronously from the
 * image cache, and clicks reported with the card's index. Each UpdateData call issues a new
 * request id, and the load callback drops any texture whose id is no longer current, so a reused
 * card never shows the thumbnail of an earlier assignment. FadeOutToAlpha and FadeInFromAlpha
 * tween the card image's material alpha.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using GalnetixDotNet;
using DG.Tweening;
using VRStandardAssets.Utils;

namespace WelriRex
{
    public class LivePreviewWonderfulClipsItem : YKUIParent
    {
        public Text videoTitle;
        public RawImage cardImage;
        public YKVRButton sprite;
        public VRInteractiveItem button;
        public ContentItemVO cardData;
        public int index;
        public System.Action<int> OnClick;

        private int currentLoadImageRequestId = 0;

        /// <summary>
        /// Stays true until the first loaded texture is assigned, so the texture the card starts
        /// with is never destroyed when it is replaced.
        /// </summary>
        private bool IsInitTexture = true;

        void Awake()
        {
            // Overwrites any value assigned to the public field with the component on this object.
            button = GetComponent<VRInteractiveItem>();
            button.OnClick += Item_OnClick;
        }

        // Use this for initialization
        void Start()
        {

        }

        private void Item_OnClick()
        {
            if (OnClick != null)
            {
                OnClick(index);
            }
        }

        public void UpdateData(ContentItemVO data, int index , bool lastIsLocal = false)
        {
            this.cardData = data;
            this.index = index;

            ShowVideoCard(data);

            SingletonMono<GalnetixImageCacheManager>.Instance.LoadImageTextureFromCache(cardData.videoThumb, GenNextLoadImageRequestId(), (Texture2D tex, int requestId) =>
            {
                // A later UpdateData has issued a higher id, so this late texture is destroyed
                // rather than shown.
                if (requestId != currentLoadImageRequestId)
                {
                    Debug.Log("===== requestId != currentLoadImageRequestId");
                    GameObject.Destroy(tex);
                    return;
                }
                // The previously loaded texture is destroyed before it is replaced, unless the
                // caller passes lastIsLocal, which keeps the old texture alive.
                if (!lastIsLocal && cardImage.texture != null && !IsInitTexture)
                {
                    GameObject.Destroy(cardImage.texture);
                }
                if (cardImage != null)
                {
                    cardImage.texture = tex;
                    this.IsInitTexture = false;
                }

                return;
            });
        }

        private void HideAllNonCommonObject()
        {
            videoTitle.gameObject.SetActive(false);
        }

        private void ShowVideoCard(ContentItemVO data)
        {
            HideAllNonCommonObject();

            videoTitle.text = TextWidth.StripLengthWithSuffix(data.videoTitle, videoTitle, 240);
            videoTitle.gameObject.SetActive(true);
        }

        private int GenNextLoadImageRequestId()
        {
            // Wraps before reaching int.MaxValue: an id of 2000000001 resets to 0 and the call
            // returns 1.
            if (currentLoadImageRequestId > 2000000000)
                currentLoadImageRequestId = 0;

            currentLoadImageRequestId++;
            return currentLoadImageRequestId;
        }

        private int currentLoadHeadImageRequestId = 10;

        private int GenNextLoadHeadImageRequestId()
        {
            // Same scheme with a floor of 10, so ids run from 11 upward and restart at 11 after
            // the limit.
            if (currentLoadHeadImageRequestId > 2000000000)
                currentLoadHeadImageRequestId = 10;

            currentLoadHeadImageRequestId++;
            return currentLoadHeadImageRequestId;
        }

        public void FadeOutToAlpha()
        {
            Material material = cardImage.gameObject.GetComponent<RawImage>().material;
            // Tweens the material's _Alpha float to 0.5 over 0.3 seconds with DOTween;
            // FadeInFromAlpha brings it back to 1.
            material.DOFloat(0.5f, "_Alpha", 0.3f);
        }

        public void FadeInFromAlpha()
        {
            Material material = cardImage.gameObject.GetComponent<RawImage>().material;
            material.DOFloat(1.0f, "_Alpha", 0.3f);
        }
    }
}
