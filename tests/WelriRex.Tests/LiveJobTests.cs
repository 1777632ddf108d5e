using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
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
            ConcurrentQueue<string> watched = new ConcurrentQueue<string>();
            Backend.Fail = (path, p) => { if (path == "/v1/pro/his/watch") watched.Enqueue(p["objId"] + "/" + p["seconds"]); return false; };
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
            // 25 h less the few seconds since the backend started: 1 day, 0 h, 59 min.
            Until(() => Shows("Cell3Label", "59"));
            Assert.True(Shows("Cell1Label", "1") && Shows("Cell2Label", "0"));
            WonderfulClipsCountDownPanel countDown = UnityEngine.Object.FindObjectOfType<WonderfulClipsCountDownPanel>();
            TapOn(countDown.BtnPreviewBack.gameObject);
            Until(() => WelriRexPage.IsTopPage<PageLivePreview>());
            Until(() => Shows("titleLabel", "星空观测"));
            // The history report names the clip watched and its seconds, not the show with 0 s.
            Until(() => watched.Any(w => w.StartsWith("v1101/")));
            Assert.DoesNotContain("v1101/0", watched);
        }

        [Fact]
        public void PreviewClip_CountDownKeepsTimeOverTapsAndATapDuringTheEndToastStillReturnsToThePreview()
        {
            OpenLiveTab();
            TapOn(Card("星空观测").gameObject);
            Until(() => Shows("videoTitle", "高空跳伞"));
            EngineHost.RunSeconds(3);
            TapOn<LivePreviewWonderfulClipsItem>(c => c.videoTitle.text == "高空跳伞");
            Until(() => LorsaNexManager.PLAYING && LorsaNexManager.CurrentPlayVideo.videoID == "v1101");
            EngineHost.RunSeconds(3);
            EngineHost.Tap();
            Until(() => Shows("Cell3Label", "59"));
            // A minute later one minute is gone, not two.
            EngineHost.RunSeconds(61);
            Assert.True(Shows("Cell3Label", "58"));

            // The 90 s clip ends: the toast, then back to the preview, though a tap comes meanwhile.
            WonderfulClipsCountDownPanel countDown = UnityEngine.Object.FindObjectOfType<WonderfulClipsCountDownPanel>();
            Until(() => countDown.isToast, 40);
            EngineHost.Tap();
            Until(() => WelriRexPage.IsTopPage<PageLivePreview>());
        }

        [Fact]
        public void PreviewPage_WhenTheCountDownEndsAndTheShowHasBegunPlaysItsStream()
        {
            StartApp();
            // A card loaded just before its show began (the backend has 5001 on air).
            ShowPage<PageLivePreview>(new ContentItemVO { type = 3, data = new ContentData { id = "5001", name = "跨年晚会直播", liveStatus = 0, beginTime = DateTime.Now.AddSeconds(2).ToString("yyyy-MM-dd HH:mm:ss") } });
            Until(() => Shows("titleLabel", "跨年晚会直播"));
            Until(() => Streaming(BaseUrl + "/media/live/5001.m3u8?duration=3600000"));
            Assert.True(WelriRexPage.IsTopPage<PagePlayVideo>());
        }

        [Fact]
        public void PreviewPage_PlaysTheShowsTrailerEvenWhenItsFirstStreamRequestFails()
        {
            int asked = 0;
            Backend.Fail = (path, p) => path == "/ups/streams" && Interlocked.Increment(ref asked) == 1;
            StartApp();
            ShowPage<PageLivePreview>(new ContentItemVO { type = 3, data = new ContentData { id = "5003", name = "新品发布会", liveStatus = 0, trailerCode = "v1001", beginTime = DateTime.Now.AddMinutes(15).ToString("yyyy-MM-dd HH:mm:ss") } });
            Until(() => LorsaNexManager.movieCtrl.m_strFileName == BaseUrl + "/media/video/v1001/mp4hd3.m3u8?duration=120000");
        }

        [Fact]
        public void Replay_PlaysItsFirstClipWithTheClipsStripAndDetails()
        {
            OpenLiveTab();
            EngineHost.Swipe("left");
            TapOn(Card("马拉松").gameObject);
            // The replay's tidbits list (category 105) begins with v1004.
            Until(() => Streaming(BaseUrl + "/media/video/v1004/mp4hd3.m3u8?duration=231000"));
            Assert.True(WelriRexPage.IsTopPage<PagePlayVideo>());

            // The first tap shows the controls with the strip.
            EngineHost.RunSeconds(3);
            EngineHost.Tap();
            Until(() => Shows("txtIndex", "热带雨林"));
            Assert.True(Shows("titleLabel", "马拉松"));
            LiveTidbitsItem[] strip = UnityEngine.Object.FindObjectsOfType<LiveTidbitsItem>().Where(i => i.gameObject.activeInHierarchy).ToArray();
            // The 4 clips, then the replay itself.
            Assert.Equal(5, strip.Length);

            EngineHost.RunSeconds(1);
            TapOn(strip.First(i => i.txtIndex.text == "热带雨林").gameObject);
            Until(() => Streaming(BaseUrl + "/media/video/v1005/mp4hd3.m3u8?duration=268000"));
        }

        [Fact]
        public void Replay_WithoutClipsPlaysItself()
        {
            OpenLiveTab();
            EngineHost.Swipe("left");
            TapOn(Card("动物园").gameObject);
            Until(() => Streaming(BaseUrl + "/media/live/5006.m3u8?duration=3600000"));
        }

        [Fact]
        public void LiveShowThatEndsWhileWatchedSwitchesToItsReplay()
        {
            StartApp();
            // A show on air when its card was loaded, over by now (the backend has 5005 as a replay).
            ContentItemVO show = new ContentItemVO { type = 3, data = new ContentData { id = "5005", name = "马拉松", liveStatus = 1, beginTime = "2020-01-01 20:00:00" } };
            PagePlayVideo.entryContentItemVO = show;
            int asked = 0;
            Backend.Fail = (path, p) => path == "/live/detail" && Interlocked.Increment(ref asked) == 1;
            ShowPage<PagePlayVideo>(show);
            // The status poll at once: the replay's details (asked again after a failure) replace the live show.
            Until(() => LorsaNexManager.CurrentPlayVideo != show && LorsaNexManager.CurrentPlayVideo.liveStatus == ContentItemVO.LIVE_PLAYBACK && LorsaNexManager.PLAYING);
            Assert.Equal(BaseUrl + "/media/live/5005.m3u8?duration=3600000", LorsaNexManager.movieCtrl.m_strFileName);
        }

        [Fact]
        public void WaitingRoom_EnteredFromTheLiveTabsLiveHouseCardShowsTheArtistAndTheCountDownThenBackLeaves()
        {
            ConcurrentQueue<string> asked = new ConcurrentQueue<string>();
            Backend.Fail = (path, p) => { asked.Enqueue(path); return path == "/livehouse/report" && asked.Count(a => a == path) == 1; };
            OpenLiveTab();
            // The first page offers the backend's newest live house beside the shows; its panel's own arrow keeps it.
            YKCardItem card = Find<YKCardItem>(c => c.cardData != null && c.cardData.isLiveHouse);
            CardListPanel cards = card.transform.parent.GetComponent<CardListPanel>();
            TapOn(cards.RightImg_CardBoard.gameObject);
            Until(() => cards.PageNow.text == "2");
            TapOn(card.gameObject);
            Until(() => WelriRexPage.IsTopPage<PageWaitingRoom>() && Shows("Title", "屋顶音乐会") && Shows("SingerName", "屋顶音乐会") && Shows("SingerIntroduction", "乐队现场"));
            // The backend's count: its concert begins 120 s after it started.
            Until(() => UnityEngine.Object.FindObjectsOfType<Text>().Any(t => t.gameObject.activeInHierarchy && t.name == "countDownText" && t.text.StartsWith("00:01:")));
            Assert.False(LorsaNexManager.PLAYING);
            // The status poll's first request failed: its retry asked for the live-house status again.
            Until(() => asked.Count(a => a == "/livehouse/report" || a == "/playlog/playLive") > 1);
            Assert.Equal("/livehouse/report", asked.Where(a => a == "/livehouse/report" || a == "/playlog/playLive").ElementAt(1));

            EngineHost.RunSeconds(1);
            EngineHost.Back();
            Until(() => WelriRexPage.IsTopPage<PageTabLive>());
        }
    }
}
