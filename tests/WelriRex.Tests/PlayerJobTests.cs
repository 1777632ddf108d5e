/*
 * Plays videos through the running app and checks the player's panels by tapping and gazing at
 * their scene objects. StartApp in the constructor brings the app up before each test. PlayCard
 * taps a card, waits for that video to play, then lets 3 seconds pass, because a card click blocks
 * the gaze that long. ShowControls taps on nothing and requires the control panel to be active.
 * Controls and the other panels are reached through the view of their named mediator. Tests seek
 * with ControlPanel.Seek to reach the end or a trial point quickly, and Backend.Fail makes chosen
 * backend paths fail.
 */
using System.Collections.Generic;
using System.Linq;
using LorsaNex;
using UnityEngine;
using WelriRex;
using Xunit;

namespace WelriRex.Tests
{
    /// <summary>
    /// The player as the program joins it, driven by look and tap from the start: the controls (J13), the playlist panel (J14), recommendations (J15), the
    /// resume panel's replay and cancel (J17), the trial's VIP login (J18), the view lock (J19) and
    /// a local file's format switch (J20).
    /// </summary>
    public class PlayerJobTests : TestHost
    {
        public PlayerJobTests()
        {
            StartApp();
        }

        // A card click blocks the gaze for 3 s; then the user taps on nothing to bring up the controls.
        private static void PlayCard(string vid)
        {
            // The match requires card data, so empty grid slots are skipped.
            TapOn<YKCardItem>(c => c.cardData != null && c.cardData.videoID == vid);
            Until(() => Playing(vid));
            EngineHost.RunSeconds(3);
        }

        private static void ShowControls()
        {
            TapOn(null);
            // Asserted at once without Until, so the tap must show the controls right away.
            Assert.True(Controls.gameObject.activeInHierarchy);
        }

        private static VideoControlPlayPanel Controls
        {
            // Looked up from the mediator on each use instead of being stored.
            get { return ViewOf<VideoControlPlayPanel>("VideoControlPanelMediator"); }
        }

        [Fact]
        public void ControlsPauseSkipToTheNextAndExit()
        {
            PlayCard("v1001");
            ShowControls();
            Assert.True(Shows("TextTitle", "雪山日出") && Shows("textDuration", "02:00"));

            TapOn(Controls.btnPause.gameObject);
            // The pause is checked at once, with no wait.
            Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED, LorsaNexManager.movieCtrl.GetCurrentState());
            TapOn(Controls.btnNext.gameObject);
            // Next plays the following card, v1002 after v1001.
            Until(() => Playing("v1002"));

            ShowControls();
            // Sent is cleared so that only the events sent on exit are examined.
            UtAnalystic.UT.Sent.Clear();
            TapOn(Controls.btnExit.gameObject);
            Until(() => WelriRexPage.IsTopPage<PageTabPano360>() && !LorsaNexManager.PLAYING);
            // The page view sent on leaving carries the last play's id (one MD5), not both plays'.
            string vvId = UtAnalystic.UT.Sent.Select(e => e.Length == 2 ? e[1] as Dictionary<string, string> : null).Single(d => d != null && d.ContainsKey("vv_id"))["vv_id"];
            // 32 characters is the hex length of one MD5 hash.
            Assert.Equal(32, vvId.Length);
        }

        [Fact]
        public void PlaylistPanelPagesAndPlaysThePick()
        {
            TapOn<YKCategoryItem>(c => c.categoryData != null && c.categoryData.name == "音乐现场");
            // Card 301 is an album, so tapping it opens a sub card list instead of playing.
            TapOn<YKCardItem>(c => c.cardData != null && c.cardData.videoID == "301");
            Until(() => WelriRexPage.IsTopPage<PageSubCardList>());
            EngineHost.RunSeconds(3);
            PlayCard("v1301");
            ShowControls();
            VideoSelectionPanel panel = ViewOf<VideoSelectionPanel>("VideoSelectionMediator");
            // Five episodes a page: the fifth is shown and the sixth is not.
            Until(() => Shows("txtTitle", "城市夜景合集") && Shows("txtIndex", "城市夜景 5") && !Shows("txtIndex", "城市夜景 6"));

            // A swipe up while the gaze is on the list turns to its second page of five.
            EngineHost.LookAt(panel.GetComponentsInChildren<VideoSelectionItem>().First(i => i.gameObject.activeInHierarchy).button.gameObject);
            // Half a second of gaze on the list before the swipe, so the swipe is taken by the
            // list.
            EngineHost.RunSeconds(0.5f);
            EngineHost.Swipe("up");
            Until(() => Shows("txtIndex", "城市夜景 7") && !Shows("txtIndex", "城市夜景 1"));
            TapOn(panel.GetComponentsInChildren<VideoSelectionItem>().First(i => i.gameObject.activeInHierarchy && i.txtIndex.text == "城市夜景 7").button.gameObject);
            Until(() => Playing("v1307"));
        }

        [Fact]
        public void RecommendationTapPlaysIt()
        {
            PlayCard("v1001");
            ShowControls();
            VideoRecommendItem first = ViewOf<VideoRecommendPanel>("VideoRecommendMediator").GetComponentsInChildren<VideoRecommendItem>().First(i => i.gameObject.activeInHierarchy);
            // The first recommendation shown for v1001 is v1003.
            Assert.Equal("v1003", first.cardData.videoID);
            TapOn(first.gameObject);
            Until(() => Playing("v1003"));
        }

        [Fact]
        public void RecommendationsThatFailToLoadLeaveNoneOfTheLastVideos()
        {
            PlayCard("v1001");
            ShowControls();
            VideoRecommendPanel panel = ViewOf<VideoRecommendPanel>("VideoRecommendMediator");
            Assert.True(panel.gameObject.activeInHierarchy);
            // From here on, every request to the recommendation path fails, while other paths
            // still answer.
            Backend.Fail = (path, p) => path == "/v1/recommand/playVideo";
            TapOn(Controls.btnNext.gameObject);
            Until(() => Playing("v1002"));
            EngineHost.RunSeconds(3);
            ShowControls();
            // The next video's list failed to load: the panel hides instead of offering the last video's list.
            Assert.False(panel.gameObject.activeInHierarchy);
        }

        [Fact]
        public void ResumePanelReplaysThenCancelGoesHome()
        {
            PlayCard("v1001");
            ResumePlayPanel panel = ViewOf<ResumePlayPanel>("ResumePlayMediator");
            // Seeks to 99% of the duration, converted from milliseconds to seconds, which brings
            // up the resume panel at the end.
            ControlPanel.Seek(0.99f, LorsaNexManager.movieCtrl.GetDuration() / 1000);
            Until(() => panel.gameObject.activeInHierarchy);
            TapOn(panel.replay.gameObject);
            Until(() => Playing("v1001"));
            // Replay starts over: the position is within the first 2 seconds.
            Assert.InRange(LorsaNexManager.movieCtrl.GetSeekPosition() / 1000, 0, 2);

            ControlPanel.Seek(0.99f, LorsaNexManager.movieCtrl.GetDuration() / 1000);
            Until(() => panel.gameObject.activeInHierarchy);
            TapOn(panel.cancel.gameObject);
            Until(() => WelriRexPage.IsTopPage<PageTabPano360>());
            // Cancelled: the next video doesn't start by itself.
            EngineHost.RunSeconds(8);
            Assert.False(LorsaNexManager.PLAYING);
        }

        [Fact]
        public void TrialMessageVipLoginOpensTheLoginOverThePausedVideo()
        {
            // The second selector chooses the tab's button as the object to tap.
            TapOn<YKTabItem>(t => t.txtTitle.text == "巨幕" && Shows("PageAll", "/ 2"), t => t.YKButton.gameObject);
            TapOn<YKCategoryItem>(c => c.categoryData != null && c.categoryData.name == "电影");
            TapOn<YKGiantScreenItem>(c => c.cardData != null && c.cardData.videoID == "m2002");
            Until(() => Playing("m2002"));
            EngineHost.RunSeconds(3);

            // An ordinary user who isn't signed in skips past the trial: the message for signing in.
            ControlPanel.Seek(0.9f, 5460);
            TrySeeMessToatPanel trial = ViewOf<TrySeeMessToatPanel>("TrySeeMessToatMediator");
            Until(() => trial.TrySeeMessageNotLogin.activeInHierarchy);
            TapOn(trial.BtnMessNotLoginVipLogin.gameObject);
            Until(() => WelriRexPage.IsTopPage<PageLogin>());
            Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED, LorsaNexManager.movieCtrl.GetCurrentState());
            // The paused position is required to be within the first 300 s, even after the seek to
            // 4914 s.
            Assert.InRange(LorsaNexManager.movieCtrl.GetSeekPosition() / 1000, 0, 300);
        }

        [Fact]
        public void NextInAMovieLibrarySeriesReachesItsLastEpisode()
        {
            TapOn<YKTabItem>(t => t.txtTitle.text == "巨幕" && Shows("PageAll", "/ 2"), t => t.YKButton.gameObject);
            TapOn(Find<GiantScreenPanel>(p => Shows("YKTitleText", "深海探险")).AllMovieBtn.gameObject);
            TapOn<YKGiantScreenItem>(c => c.cardData != null && c.cardData.videoID == "m2005");
            // m2005 is a series. Opening it plays its first episode, m2005e1.
            Until(() => Playing("m2005e1"));
            EngineHost.RunSeconds(3);
            ShowControls();
            TapOn(Controls.btnNext.gameObject);
            Until(() => Playing("m2005e2"));
            EngineHost.RunSeconds(3);
            ShowControls();
            TapOn(Controls.btnNext.gameObject);
            Until(() => Playing("m2005e3"));
        }

        [Fact]
        public void TrialEndMessageExitLeavesThePlayer()
        {
            TapOn<YKTabItem>(t => t.txtTitle.text == "巨幕" && Shows("PageAll", "/ 2"), t => t.YKButton.gameObject);
            TapOn<YKGiantScreenItem>(c => c.cardData != null && c.cardData.videoID == "m2002");
            Until(() => Playing("m2002"));
            EngineHost.RunSeconds(3);
            // 230/5460 of the 5460 s length is 230 s in. The end message gets a longer wait below.
            ControlPanel.Seek(230f / 5460, 5460);
            TrySeeMessToatPanel trial = ViewOf<TrySeeMessToatPanel>("TrySeeMessToatMediator");
            Until(() => trial.TrySeeEndMessageEndNotLogin.activeInHierarchy, 30);
            TapOn(trial.BtnTrySeeEndNotLoginExit.gameObject);
            // Exit goes back to the cinema tab with nothing playing.
            Until(() => WelriRexPage.IsTopPage<PageTabCinema>() && !LorsaNexManager.PLAYING);
        }

        [Fact]
        public void LockedViewHoldsUntilBack()
        {
            TapOn<YKTabItem>(t => t.txtTitle.text == "巨幕" && Shows("PageAll", "/ 2"), t => t.YKButton.gameObject);
            TapOn<YKCategoryItem>(c => c.categoryData != null && c.categoryData.name == "电影");
            TapOn<YKGiantScreenItem>(c => c.cardData != null && c.cardData.videoID == "m2001");
            Until(() => Playing("m2001"));
            EngineHost.RunSeconds(3);
            ShowControls();
            TapOn(Controls.btnLockView.gameObject);
            // Both the page and the manager's lockView flag must switch.
            Until(() => WelriRexPage.IsTopPage<PageLockScreen>() && GalnetixScreenManager.Instance.lockView);
            Assert.True(Shows("txtMsg", "按返回键可以退出锁定视角"));

            // A tap doesn't bring up the controls while locked; back unlocks and shows them.
            TapOn(null);
            // Checked at once, since the tap shows nothing while the view is locked.
            Assert.False(Controls.gameObject.activeInHierarchy);
            EngineHost.Back();
            Until(() => WelriRexPage.IsTopPage<PagePlayVideo>() && !GalnetixScreenManager.Instance.lockView && Controls.gameObject.activeInHierarchy);
        }

        [Fact]
        public void LocalFileFormatSwitchReopensItAndIsRemembered()
        {
            string path = System.IO.Path.Combine(DataRoot, "trip.mp4");
            // dimensionType 1 with transcodingType 3 is the starting format. The switch below
            // changes transcodingType to 1.
            ContentItemVO file = new ContentItemVO { data = new ContentData { id = "trip", name = "trip.mp4", duration = 90, dimensionType = 1, transcodingType = 3 } };
            file.data.localVideoInfo = new LocalVideoInfo { videoName = "trip.mp4", videoPath = path, videoDuration = 90000 };
            // Marks the play as coming from local files before the player page opens with this
            // item.
            GalnetixDataManager.SetUseLocalCategory();
            ShowPage<PagePlayVideo>(file);
            Until(() => Playing("trip"));
            Assert.Equal("file://" + path, LorsaNexManager.movieCtrl.m_strFileName);

            ShowControls();
            TapOn(Controls.btnRotateType.gameObject);
            // The format item is chosen by its label among the active items.
            YKVideoFormatItem pano = Controls.VideoFormatPanel.GetComponentsInChildren<YKVideoFormatItem>().First(i => i.gameObject.activeInHierarchy && i.ItemName.text == "360° 2D");
            TapOn(pano.gameObject);
            Until(() => Playing("trip") && LorsaNexManager.CurrentPlayVideo.data.transcodingType == 1);
            // The chosen format is saved as JSON under the file's name, so the next play of that
            // file can use it.
            Assert.Equal("{\"rotateType\":0,\"dimensionType\":1,\"transcodingType\":1}", PlayerPrefs.GetString("trip.mp4"));
        }
    }
}
