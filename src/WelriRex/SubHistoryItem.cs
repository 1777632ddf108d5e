/*
 * Fills one watch-history card from a ContentItemVO, picking a live, album, local-video or
 * ordinary-video layout from the item's flags. InitContents shows a placeholder texture that is
 * loaded from Resources once and kept on the instance. UpdateData first lets the base class apply
 * the data, then sets title_right and the card image for the chosen kind. Local videos ask an
 * Android Java class whether a thumbnail exists, ask it to make one if not, and then load the
 * thumbnail through a file URL. RestoreDefaultVisualConfig hides the title again.
 */
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace WelriRex
{
    /// <summary>
    /// // 观看历史Item
    /// </summary>
    public class SubHistoryItem : BaseCardItem
    {
        /// <summary>
        /// Kept after the first successful load, so later InitContents calls reuse it and skip the
        /// Resources lookup.
        /// </summary>
        private Texture2D defaultCardTexture;

        public override void InitContents()
        {
            base.InitContents();

            if (defaultCardTexture == null)
            {
                var newDefaultTexture = (Texture2D)Resources.Load("LocalVideo/ic_local_video_placeholder");
                if (newDefaultTexture == null)
                {
                    // If the asset is not found, YKImage keeps its current texture, and because
                    // the field stays null the load is tried again on the next call.
                    return;
                }
                defaultCardTexture = newDefaultTexture;
            }

            if (YKImage != null)
            {
                YKImage.texture = defaultCardTexture;
            }
            
        }

        // 更新卡片数据
        public override void UpdateData(ContentItemVO data)
        {
            base.UpdateData(data);

            // Checks run in this order, so a live item is shown as live even if other flags are
            // set.
            if (data.isLive == true)
            {
                ShowLiveCard(data);
            }
            else if (data.isAlbum == true)
            {
                // Album titles are shortened with the same 190 limit as ordinary videos, while
                // live cards pass 200.
                title_right.text = TextWidth.StripLengthWithSuffix(data.videoTitle, title_right, 190);
                title_right.gameObject.SetActive(true);
                UpdateCardImg(data.videoThumb);
            }
            else if (data.isLocalVideo == true)
            {
                ShowLocalCard(data);
            }
            else  //普通视频
            {
                ShowVideoCard(data);
            }
        }

        public override void RestoreDefaultVisualConfig()
        {
            title_right.gameObject.SetActive(false);
        }


        // 普通视频卡片
        private void ShowVideoCard(ContentItemVO data)
        {
            title_right.text = TextWidth.StripLengthWithSuffix(data.videoTitle,title_right,190);
            title_right.gameObject.SetActive(true); // 文本前缀
            UpdateCardImg(data.videoThumb); // 更新图片信息
            // Only the ordinary-video layout sends an exposure report, using the id from
            // data.data.
            HttpAPIManager.ReportExposedVideo(data.data.id);
        }

        // 本地卡片
        private void ShowLocalCard(ContentItemVO data, bool lastIsLocal = false)
        {
            title_right.text = TextWidth.StripLengthWithSuffix(data.data.localVideoInfo.videoName, title_right, 190);
            title_right.gameObject.SetActive(true); // 文本前缀

            // A new AndroidJavaClass is created on every call, so this layout works only on an
            // Android player where that Java class exists.
            AndroidJavaClass jcl = new AndroidJavaClass("com.galnetix.vr.localvideo.CallMethod");
            if (jcl.CallStatic<bool>("hasThumb", data.data.localVideoInfo.videoPath))
            {
                Debug.Log("thumb     hasThumb ");
                UpdateCardImg("file:///" + data.data.thumb); // 更新图片信息
            }
            else
            {
                //生成本地缩略图
                jcl.CallStatic<bool>("getThumb", data.data.localVideoInfo.videoPath);
                Debug.Log("thumb     getThumb ");
                Debug.Log("===== requestId != currentLoadImageRequestId    thumb" + data.data.thumb);

                // The bool returned by getThumb is not checked; the image load starts right away,
                // with the same thumb path as the other branch.
                UpdateCardImg("file:///" + data.data.thumb); // 更新图片信息
            }
        }

        // 直播卡片
        private void ShowLiveCard(ContentItemVO data)
        {
            UpdateCardImg(data.videoThumb); // 更新图片信息
            UpdateIconImg(data.data.providerPic); //提供方的图标

            title_right.text = TextWidth.StripLengthWithSuffix(data.videoTitle, title_right, 200);

            title_right.gameObject.SetActive(true);
        }

    }
}
