using System;
using System.Linq;
using LorsaNex;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace WelriRex.Tests
{
    /// <summary>
    /// The live jobs as the program joins them: the live tab's cards and paging, a show not yet
    /// begun (the preview page and its clips, the switch to the stream once it begins), a replay
    /// with its clips strip and details, the player's live status poll, and the live-house
    /// waiting room.
    /// </summary>
    public class LiveJobTests : TestHost
    {
        private static YKLiveCardItem Card(string name)
        {
            return Find<YKLiveCardItem>(c => c.cardData != null && c.cardData.name == name);
        }

        private static bool Streaming(string url)
        {
            return LorsaNexManager.PLAYING && LorsaNexManager.movieCtrl.m_strFileName == url;
        }

        private static void OpenLiveTab()
        {
            StartApp();
            TapOn(UnityEngine.Object.FindObjectOfType<TabPanel>().itemLive.YKButton.gameObject);
            Card("星空观测");
        }

        [Fact]
        public void LiveTab_TwoLiveShowsAndTwoTrailersThenTheRestOnPageTwo()
        {
            OpenLiveTab();
            // Two shows on air take the two-live layout: 4 cards, the live ones first.
            Assert.Equal(new[] { "跨年晚会直播", "球赛直播", "新品发布会", "星空观测" },
                UnityEngine.Object.FindObjectsOfType<YKLiveCardItem>().Where(c => c.gameObject.activeInHierarchy && c.cardData != null).Select(c => c.NormalTitleText.text).ToArray());
            Assert.True(Shows("NormalWatchPeopleNumText", "2400人在看"));

            EngineHost.Swipe("left");
            Until(() => Shows("NormalTitleText", "马拉松"));
            Assert.True(Shows("NormalWatchPeopleNumText", "3200人已看"));
            Assert.False(Shows("NormalTitleText", "星空观测"));
            EngineHost.Swipe("right");
            Until(() => Shows("NormalTitleText", "星空观测"));
        }

        [Fact]
        public void PreviewPage_PosterCountDownAndClipsThenAClipPlaysAndItsBackButtonReturns()
        {
            OpenLiveTab();
            TapOn(Card("星空观测").gameObject);
            Until(() => WelriRexPage.IsTopPage<PageLivePreview>());
            // The click is reported as page 1's fourth card.
            Assert.Contains(UtAnalystic.UT.Sent, e => e.Length > 3 && e[3] is System.Collections.Generic.Dictionary<string, string> d && d["spm"].EndsWith(".live.hori4"));
            // Begins in 25 h; the clips come from its previewRecommend list (category 102).
            Until(() => Shows("videoTitle", "高空跳伞"));
            Assert.True(Shows("titleLabel", "星空观测") && Shows("cell1Label", "1") && Shows("cell1UnitLabel", "天"));

            // The card's tap holds input for 3 s.
            EngineHost.RunSeconds(3);
            TapOn<LivePreviewWonderfulClipsItem>(c => c.videoTitle.text == "高空跳伞");
            Until(() => LorsaNexManager.PLAYING && LorsaNexManager.CurrentPlayVideo.videoID == "v1101");
            Assert.True(WelriRexPage.IsTopPage<PagePlayVideo>());

            // The controls bring the show's countdown over the clip, with a way back to the preview.
            EngineHost.RunSeconds(3);
            EngineHost.Tap();
            Until(() => Shows("previewTitle", "星空观测"));
            WonderfulClipsCountDownPanel countDown = UnityEngine.Object.FindObjectOfType<WonderfulClipsCountDownPanel>();
            TapOn(countDown.BtnPreviewBack.gameObject);
            Until(() => WelriRexPage.IsTopPage<PageLivePreview>());
            Until(() => Shows("titleLabel", "星空观测"));
        }

        [Fact]
        public void PreviewPage_WhenTheCountDownEndsAndTheShowHasBegunPlaysItsStream()
        {
            StartApp();
            // A card loaded just before its show began (the backend has 5001 on air).
            ShowPage<PageLivePreview>(new ContentItemVO { type = 3, data = new ContentData { id = "5001", name = "跨年晚会直播", liveStatus = 0, beginTime = DateTime.Now.AddSeconds(2).ToString("yyyy-MM-dd HH:mm:ss") } });
            Until(() => Shows("titleLabel", "跨年晚会直播"));
            Until(() => Streaming(BaseUrl + "/media/live/5001.m3u8"));
            Assert.True(WelriRexPage.IsTopPage<PagePlayVideo>());
        }

        [Fact]
        public void Replay_PlaysItsFirstClipWithTheClipsStripAndDetails()
        {
            OpenLiveTab();
            EngineHost.Swipe("left");
            TapOn(Card("马拉松").gameObject);
            // The replay's tidbits list (category 105) begins with v1004.
            Until(() => Streaming(BaseUrl + "/media/video/v1004/mp4hd3.m3u8"));
            Assert.True(WelriRexPage.IsTopPage<PagePlayVideo>());

            // The strip's first showing starts it, and its Start hides it: the next tap shows it.
            EngineHost.RunSeconds(3);
            EngineHost.Tap();
            EngineHost.RunSeconds(1);
            EngineHost.Tap();
            Until(() => Shows("txtIndex", "热带雨林"));
            Assert.True(Shows("titleLabel", "马拉松"));
            LiveTidbitsItem[] strip = UnityEngine.Object.FindObjectsOfType<LiveTidbitsItem>().Where(i => i.gameObject.activeInHierarchy).ToArray();
            // The 4 clips, then the replay itself.
            Assert.Equal(5, strip.Length);

            EngineHost.RunSeconds(1);
            TapOn(strip.First(i => i.txtIndex.text == "热带雨林").gameObject);
            Until(() => Streaming(BaseUrl + "/media/video/v1005/mp4hd3.m3u8"));
        }

        [Fact]
        public void LiveShowThatEndsWhileWatchedSwitchesToItsReplay()
        {
            StartApp();
            // A show on air when its card was loaded, over by now (the backend has 5005 as a replay).
            ContentItemVO show = new ContentItemVO { type = 3, data = new ContentData { id = "5005", name = "马拉松", liveStatus = 1, beginTime = "2020-01-01 20:00:00" } };
            PagePlayVideo.entryContentItemVO = show;
            ShowPage<PagePlayVideo>(show);
            // The status poll at once: the replay's details replace the live show.
            Until(() => LorsaNexManager.CurrentPlayVideo != show && LorsaNexManager.CurrentPlayVideo.liveStatus == ContentItemVO.LIVE_PLAYBACK && LorsaNexManager.PLAYING);
            Assert.Equal(BaseUrl + "/media/live/5005.m3u8", LorsaNexManager.movieCtrl.m_strFileName);
        }

        [Fact]
        public void WaitingRoom_ShowsTheArtistAndTheBackendsCountDownThenBackLeaves()
        {
            StartApp();
            // As CardListMediator.EnterLiveHouse does with the live-house card.
            WelriRexPage.ShowPage<PageWaitingRoom>();
            ApplicationFacade.Instance.SendNotification("START_PLAY_LIVEHOUSE", new ContentItemVO { type = 8, data = new ContentData { id = "6001", name = "屋顶音乐会", intro = "乐队现场", countDown = 30 } });
            Until(() => Shows("SingerName", "屋顶音乐会") && Shows("SingerIntroduction", "乐队现场"));
            // The card's count, then the backend's (its concert begins 120 s after it started).
            Until(() => Shows("countDownText", "00:00:29"));
            Until(() => UnityEngine.Object.FindObjectsOfType<Text>().Any(t => t.gameObject.activeInHierarchy && t.name == "countDownText" && t.text.StartsWith("00:01:")));
            Assert.False(LorsaNexManager.PLAYING);

            EngineHost.RunSeconds(1);
            EngineHost.Back();
            Until(() => WelriRexPage.IsTopPage<PageTabPano360>());
        }
    }
}
