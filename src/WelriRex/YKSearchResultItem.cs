/*
 * Fills a search-result card from a ContentItemVO. It first hides every tag, then shows the VIP,
 * trailer, live, playback, 360 and giant-screen tags according to the item's fields. It shortens
 * long titles and picks the cover image.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WelriRex
{
    public class YKSearchResultItem : BaseCardItem
    {
        public Text YKTitleText;

		public GameObject VipTag;

		public GameObject BackSeeTag; //看回放标签

		public GameObject LiveTag;
		public GameObject TrailerTag;
        public GameObject GiantScreenTag;
        public GameObject Obj360Tag;
        public override void InitContents()
        {
            base.InitContents();

        }

        public override void UpdateData(ContentItemVO data)
        {
            base.UpdateData(data);
            // All tags are cleared first so that no tag left from earlier data stays visible.
            TagHide();


			VipTag.SetActive(data.data.paid == 1);

			// Names longer than 13 characters are cut to 13 plus "...". A 20-character name shows
			// as 13 characters and "...".
			if (data.data.name.Length > 13)
			{
				string a = data.data.name.Substring(0, 13) + "...";
				YKTitleText.text =  a;
			}
			else
			{
				YKTitleText.text= data.data.name;
			}

			// Starts with the video thumbnail. Live items and movie-library items switch to
			// bigPic, and the movie check comes last, so it decides the image when both apply.
			this.UpdateCardImg (cardData.videoThumb);
			if (cardData.data.liveStatus == ContentItemVO.LIVE_NOT_READY)
			{ 
				TrailerTag.SetActive(true);
			}

			// The live-status checks are separate ifs on a single value, so at most one of the
			// trailer, live and playback tags is shown.
			if (cardData.data.liveStatus == ContentItemVO.LIVE_PLAYING)  //直播
			{ 
				LiveTag.SetActive(true);
				this.UpdateCardImg (cardData.data.bigPic);
			}

			if (cardData.data.liveStatus == ContentItemVO.LIVE_PLAYBACK) //回放
			{ 
				BackSeeTag.SetActive(true);
			}

            if (cardData.isVideo)
            {
                Obj360Tag.SetActive(true);
            }

            if (cardData.isMovieOrMovieLibrarySeries)
            {
                GiantScreenTag.SetActive(true);
                this.UpdateCardImg(cardData.data.bigPic);
            }
        }

        void TagHide()
        {
            VipTag.SetActive(false);
            BackSeeTag.SetActive(false);
            LiveTag.SetActive(false);
            TrailerTag.SetActive(false);
            GiantScreenTag.SetActive(false);
            Obj360Tag.SetActive(false);
        }
    }
}
