/*
 * Fills a BaseCardItem card with either an album layout or a video layout for a content item.
 * UpdateData first runs the base update, hides the 5.1 tag and loads the thumbnail, then picks the
 * album layout when isAlbum is set and the video layout otherwise when isVideo is set; an item
 * with neither flag gets only the thumbnail. RestoreDefaultVisualConfig hides every optional
 * title, subtitle, tag and badge element.
 */
using UnityEngine;
using UnityEngine.UI;
using LorsaNex;

namespace WelriRex
{
	public class YKCardItem                        : BaseCardItem 
	{

		private void Awake() {
		}


		public override void InitContents()
		{
			base.InitContents ();
		}

		public override void RestoreDefaultVisualConfig()
		{
			txt_album_video_count.gameObject.SetActive(false);
			txt_album_video_count_bg.SetActive(false);
			i_livestatus_playing.gameObject.SetActive(false);
			i_livestatus_playback.gameObject.SetActive(false);
			title_left.gameObject.SetActive(false);
			title_local.gameObject.SetActive(false);
			title_right.gameObject.SetActive(false);

			subtitle_left.gameObject.SetActive(false);
			subtitle_right.gameObject.SetActive(false);
			subtext_duration.transform.parent.gameObject.SetActive(false);
			Tag_51.gameObject.SetActive(false);
			Tag_3D.gameObject.SetActive(false);
			Tag_Alubum.gameObject.SetActive(false);
			YKImageHead.gameObject.SetActive(false);
		}

		public override void UpdateData(ContentItemVO data) {
			base.UpdateData (data);
			HideAllTags ();
			this.gameObject.SetActive (true);
			Tag_3D.transform.Find("Text").gameObject.GetComponent<Text> ().text = "3D";
			Tag_3D.gameObject.SetActive(false);

            string headurl = "";
            // A null thumbnail is passed on as an empty string.
            if (cardData.videoThumb != null)
            {
                headurl = cardData.videoThumb;
            }
		    UpdateCardImg(headurl);
            
            if (data.isAlbum) {
				ShowAlbumCard (data);
			} else if (data.isVideo) {
				ShowVideoCard (data);
			}
            
		}

		private void ShowVideoCard(ContentItemVO data) {
			title_right.text = TextWidth.StripLengthWithSuffix(data.videoTitle, title_right, 260);
			title_right.gameObject.SetActive(true);

			subtitle_right.text = data.PlayCountWording() + "次播放";
			subtitle_right.gameObject.SetActive(true);

			subtext_duration.text = CommonUtils.getVideoDurationWithoutTitle (data.duration);


			// The 5.1 tag needs both the audio flag and a dimensionType above 1, and the 3D tag
			// needs only the latter.
			if (data.isAudio51 && data.dimensionType > 1) {
                
				Tag_51.SetActive(true);
			}
			if (data.dimensionType > 1) {
				Tag_3D.SetActive(true);
			}
			YKImageHead.gameObject.SetActive(true);
			string headurl = "";
			// With no user, an empty avatar url is passed on.
			if (data.data.user != null) {
				headurl = data.data.user.avatar;
			}
			UpdateIconImg (headurl);
			// An exposure is reported each time the card is filled with a video.
			HttpAPIManager.ReportExposedVideo (data.data.id);
		}

		private void ShowAlbumCard(ContentItemVO data) {
			title_local.text = TextWidth.StripLengthWithSuffix(data.name, title_local, 260);
			title_local.gameObject.SetActive(true);

			string intro = string.Empty;
			// When the intro is empty, subtitle_left is left in whatever state it already had.
			if (!string.IsNullOrEmpty (data.data.intro)) {
				intro = TextWidth.StripLengthWithSuffix(data.data.intro, subtitle_left, 260);
				subtitle_left.text = intro;
				subtitle_left.gameObject.SetActive(true);
				
			}

			txt_album_video_count.text = string.Format("{0}个视频", data.data.contentTotal);
			txt_album_video_count.gameObject.SetActive(true);
			txt_album_video_count_bg.SetActive(true);
			Tag_Alubum.gameObject.SetActive(true);
			txt_album_video_count.gameObject.SetActive(true);
		}

		public override void FadeOut() {
			base.FadeOut ();
			HideAllTags ();
		}

		private void HideAllTags() {
			// Only Tag_51 is hidden, and nothing happens when it is unassigned.
			if (Tag_51 == null) {
				return;
			}
			Tag_51.SetActive(false);
		}
	}
}
