/*
 * Fills a BaseCardItem with a content item's name and VIP badge, shown only when paid equals 1,
 * plus a thumbnail.
 */
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using DG.Tweening;

namespace WelriRex
{
    public class YKGiantScreenItem : BaseCardItem
    {


		public Text YKTitleText;
		public GameObject VipTag;

		public override void InitContents()
		{
			base.InitContents ();
		}
		public override void UpdateData(ContentItemVO data)
		{
			base.UpdateData (data);
			VipTag.SetActive (data.data.paid == 1);
			YKTitleText.text = data.data.name;

            // The flag picks between the 448x252 thumbnail and vPic as the card image.
            if (GalnetixDataManager.useMovieLibraryCategory)
            {
                UpdateCardImg(cardData.data.pics.thumb_448_252);
            }
            else
            {
                UpdateCardImg(cardData.data.vPic);
            }
		}
	}
}
