/*
 * Shows one video as a card with its title, a paid tag and a thumbnail, and reports clicks by
 * passing its stored index to OnClick. UpdateData fills the title and tag at once, then asks the
 * image cache for the thumbnail under a new request id. The load callback keeps a texture only if
 * its id is still the latest, so only the most recent UpdateData sets the image. FadeOutToAlpha
 * and FadeInFromAlpha tween the card material's _Alpha value.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Framework.Core;

namespace WelriRex
{
	public class VideoRecommendItem : YKUIParent
	{
		public GameObject VIP_tag;
		[HideInInspector]
		public UnityEngine.UI.Text videoTitle;
		
		public RawImage cardImage;
		
		public YKVRButton sprite;
		public VRStandardAssets.Utils.VRInteractiveItem button;

		[HideInInspector]
		public ContentItemVO cardData;
		[HideInInspector]
		public int index;

		public System.Action<int> OnClick;

		private int currentLoadImageRequestId = 0;

		private bool IsInitTexture = true;
		private bool IsInitTextureHead = true;

		private int currentLoadHeadImageRequestId = 10;

		void Awake ()
		{
			sprite = GetComponent<YKVRButton>();
			button = GetComponent<VRStandardAssets.Utils.VRInteractiveItem>();

			// Clicks reach a listener only if the owner has assigned OnClick.
			button.OnClick += Item_OnClick;
		}

		void Start ()
		{
		}

		private void Item_OnClick()
		{
			if (OnClick != null) OnClick(index);
		}

		public void UpdateData(ContentItemVO data, int index, bool lastIsLocal = false)
		{
			cardData = data;
			this.index = index;

			ShowVideoCard(data);

			SingletonMono<GalnetixImageCacheManager>.Instance.LoadImageTextureFromCache(cardData.videoThumb,
				GenNextLoadImageRequestId(),
				(tex, requestId) =>
				{
					// A callback from an older request is dropped and its texture destroyed. For
					// example, after two quick UpdateData calls the first callback carries id 1
					// while the current id is 2.
					if (requestId != currentLoadImageRequestId)
					{
						Debug.Log("===== requestId != currentLoadImageRequestId");
						Destroy(tex);
						return;
					}

					// The previous texture is destroyed only when this method has already set one
					// and lastIsLocal is false.
					if (!lastIsLocal && cardImage.texture != null && !IsInitTexture)
					{
						Destroy(cardImage.texture);
					}
					if (cardImage != null)
					{
						cardImage.texture = tex;
						IsInitTexture = false;
					}
				});
		}

		private void HideAllNonCommonObject()
		{
			videoTitle.gameObject.SetActive(false);
		}

		private void ShowVideoCard(ContentItemVO data)
		{
			HideAllNonCommonObject();
			videoTitle.text = TextWidth.StripLengthWithSuffix(data.videoTitle, videoTitle, 150);
			videoTitle.gameObject.SetActive(true);
			// Only a paid value of 1 shows the VIP tag; any other value hides it.
			if (data.data.paid == 1)
			{
				ShowVipIcon();
			}
			else
			{
				HideVipIcon();
			}
		}

		private void ShowVipIcon()
		{
			VIP_tag.SetActive(true);
		}

		private void HideVipIcon()
		{
			VIP_tag.SetActive(false);
		}

		public void InitSelectState()
		{
			sprite.SetEnable();
		}
		
		/// <summary>
		/// Disables the button to mark this card as current; InitSelectState enables it again.
		/// </summary>
		public void SetCurrentSelect()
		{
			sprite.SetDisable();
		}

		/// <summary>
		/// Once the counter passes 2,000,000,000 it is reset to 0, so the next id is 1 and the int
		/// never overflows.
		/// </summary>
		private int GenNextLoadImageRequestId()
		{
			const int kMax = 2000000000;
			if (currentLoadImageRequestId > kMax) currentLoadImageRequestId = 0;
			currentLoadImageRequestId++;
			
			return currentLoadImageRequestId;
		}
		
		/// <summary>
		/// Works like GenNextLoadImageRequestId but wraps back to 10, so after a reset the ids
		/// start again at 11.
		/// </summary>
		private int GenNextLoadHeadImageRequestId()
		{
			const int kMax = 2000000000;
			if (currentLoadHeadImageRequestId > kMax) currentLoadHeadImageRequestId = 10;
			currentLoadHeadImageRequestId++;
			
			return currentLoadHeadImageRequestId;
		}

		public void FadeOutToAlpha()
		{
			// Tweens _Alpha to 0.5 over 0.3 seconds; FadeInFromAlpha tweens it back to 1.0 over
			// the same time.
			Material material = cardImage.GetComponent<RawImage>().material;
			material.DOFloat(0.5f, "_Alpha", 0.3f);
		}

		public void FadeInFromAlpha()
		{
			Material material = cardImage.GetComponent<RawImage>().material;
			material.DOFloat(1.0f, "_Alpha", 0.3f);
		}
	}
}
