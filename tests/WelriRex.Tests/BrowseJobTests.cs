/*
 * Drives the program from its start scene by look and tap and checks what appears on screen. Each
 * test builds an Android launch intent from key and value pairs, sets it on the current activity
 * and loads the start scene through Launch. It then waits with Until for shown text, the top page
 * or the playing file. TapTab and OpenCinemaCategory build on Launch and TestHost's TapOn, Until
 * and Shows. Dispose puts an empty intent back after each test.
 */
using System.IO;
using System.Linq;
using LorsaNex;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace WelriRex.Tests
{
    /// <summary>
    /// Browsing as the program joins it, driven by look and tap from the start: the launch intent's
    /// deep links (J1), the top tabs (J3), an album (J6), the cinema tab (J7) and its movie library (J8).
    /// </summary>
    public class BrowseJobTests : TestHost
    {
        public override void Dispose()
        {
            // The current activity is static and shared with other test classes. FrameworkTests
            // loads the start scene without Launch, so without this reset it would see the deep
            // link this class left behind.
            Android.UnityPlayer.currentActivity.setIntent(new Android.Intent());
            base.Dispose();
        }

        private static void TapTab(string title)
        {
            // The item is matched by its title text, but the tap goes to its YKButton's game
            // object rather than the item itself.
            TapOn<YKTabItem>(t => t.txtTitle.text == title, t => t.YKButton.gameObject);
        }

        private static void Launch(params string[] extras)
        {
            Android.Intent intent = new Android.Intent();
            // Extras are read as pairs: ("objId", "m2005e2", "objType", "2") puts objId=m2005e2
            // and objType=2. The count must therefore be even, since an odd one makes extras[i +
            // 1] read past the end and throw.
            for (int i = 0; i < extras.Length; i += 2)
                intent.putExtra(extras[i], extras[i + 1]);
            Android.UnityPlayer.currentActivity.setIntent(intent);
            // The intent is set before StartScene.Load so that it is already in place when the
            // scene starts.
            StartScene.Load();
        }

        private static void OpenCinemaCategory(string name)
        {
            Launch();
            // A page count of "/ 2" means the home tab's category list has loaded, and only then
            // is the tab switched.
            Until(() => Shows("PageAll", "/ 2"));
            TapTab("巨幕");
            // Items with no category data bound are skipped by the null check before the name is
            // compared.
            TapOn<YKCategoryItem>(c => c.categoryData != null && c.categoryData.name == name);
        }

        [Fact]
        public void DeepLinkToAShowPlaysTheAskedEpisode()
        {
            // Box m2005 of box type 10 is asked for at episode 2, and the test passes once m2005e2
            // is playing.
            Launch("objId", "m2005e2", "objType", "2", "boxId", "m2005", "boxType", "10", "episode", "2");
            Until(() => Playing("m2005e2"));
        }

        [Fact]
        public void DeepLinkToAVideoTheBackendLacksFallsBackToTheHomeTab()
        {
            Launch("objId", "v9999", "objType", "1", "boxId", "104", "boxType", "4");
            Until(() => Shows("txtMsg", GalnetixToast.TOAST_DATA_FAIL));
            Until(() => WelriRexPage.IsTopPage<PageTabPano360>());
        }

        [Fact]
        public void DeepLinkToALiveShowTheBackendLacksShowsTheDataFail()
        {
            // Only objId and objType are given, with no box, so this link takes a different route
            // from the show links above.
            Launch("objId", "9999", "objType", "3");
            Until(() => Shows("txtMsg", GalnetixToast.TOAST_DATA_FAIL));
        }

        // Each goes down the data-fail route: a show's episode past its end, a box's item past its end,
        // a show or a box the backend lacks, an episode that isn't a number.
        [Theory]
        [InlineData("m2005", "10", "99")]
        [InlineData("101", "4", "99")]
        [InlineData("m9999", "10", "1")]
        [InlineData("999", "4", "1")]
        [InlineData("m2005", "10", "two")]
        public void DeepLinkTheBackendCantAnswerShowsTheDataFailAndTheHomeTab(string box, string boxType, string episode)
        {
            // objId "x" is the same in every row, so only the box, its type and the episode decide
            // the outcome.
            Launch("objId", "x", "objType", "2", "boxId", box, "boxType", boxType, "episode", episode);
            Until(() => Shows("txtMsg", GalnetixToast.TOAST_DATA_FAIL));
            Until(() => WelriRexPage.IsTopPage<PageTabPano360>());
        }

        [Fact]
        public void DeepLinkToALocalFilePlaysItAndNextGoesToTheFileAfterIt()
        {
            string folder = Path.Combine(DataRoot, "DCIM");
            Directory.CreateDirectory(folder);
            for (int i = 1; i <= 3; i++)
            {
                File.WriteAllBytes(Path.Combine(folder, "clip" + i + ".mp4"), new byte[1]);
                // Write times one day apart, in file number order, give the newest-first order
                // that the comment below relies on.
                File.SetLastWriteTimeUtc(Path.Combine(folder, "clip" + i + ".mp4"), new System.DateTime(2020, 1, i));
            }
            // The device lists the newest first: clip3, clip2, clip1.
            Launch("localVideoPath", Path.Combine(folder, "clip2.mp4"), "localVideoName", "clip2");
            Until(() => LorsaNexManager.PLAYING && LorsaNexManager.movieCtrl.m_strFileName == "file://" + Path.Combine(folder, "clip2.mp4"));
            EngineHost.RunSeconds(3);
            TapOn(null);
            // Next should land on clip1, the file after clip2 in the newest-first list, not on
            // clip3.
            TapOn(ViewOf<VideoControlPlayPanel>("VideoControlPanelMediator").btnNext.gameObject);
            Until(() => LorsaNexManager.PLAYING && LorsaNexManager.movieCtrl.m_strFileName == "file://" + Path.Combine(folder, "clip1.mp4"));
        }

        [Fact]
        public void TopTabsSwitchPages()
        {
            Launch();
            Until(() => WelriRexPage.IsTopPage<PageTabPano360>());
            TapTab("直播");
            Until(() => WelriRexPage.IsTopPage<PageTabLive>());
            TapTab("360°");
            Until(() => WelriRexPage.IsTopPage<PageTabPano360>());
        }

        [Fact]
        public void CategoriesLoadedTwiceAfterFailedLoadsStillPageFiveAtATime()
        {
            bool failing = true;
            // Only the /v1/home/vr request fails, and only while failing is true; clearing it lets
            // the same request succeed.
            Backend.Fail = (path, p) => failing && path == "/v1/home/vr";
            Launch();
            Until(() => Shows("txtMsg", GalnetixToast.TOAST_DATA_FAIL));
            // Away while the 5 s retry comes due: the load is marked broken off.
            TapTab("巨幕");
            // Six seconds is longer than the 5 s retry, so the retry comes due while the cinema
            // tab is shown.
            EngineHost.RunSeconds(6);
            // Back, the broken-off load fails again and waits 5 s; away and back before then loads once more.
            TapTab("360°");
            EngineHost.RunSeconds(1);
            failing = false;
            TapTab("巨幕");
            TapTab("360°");
            // The two quick tab switches fall inside the 5 s wait, so the list loads again
            // straight away and shows "风景".
            Until(() => Shows("YKText", "风景"));
            EngineHost.RunSeconds(6);
            // The list has loaded twice, yet per the test name the next arrow must still step one
            // page of five and reach "旅行".
            TapOn(ViewOf<CategoryListPanel>("CategoryListMediator").nextBT.gameObject);
            Until(() => Shows("YKText", "旅行"));
        }

        [Fact]
        public void AlbumOpensItsCardListPagesAndGoesBack()
        {
            Launch();
            Until(() => Shows("PageAll", "/ 2"));
            TapOn<YKCategoryItem>(c => c.categoryData != null && c.categoryData.name == "音乐现场");
            TapOn<YKCardItem>(c => c.cardData != null && c.cardData.videoID == "301");
            Until(() => WelriRexPage.IsTopPage<PageSubCardList>() && Shows("txtTitle", "城市夜景合集") && Shows("PageAll", "/ 2"));
            // A left swipe moves the card list to page 2, whose right-hand title the next wait
            // checks.
            EngineHost.Swipe("left");
            Until(() => Shows("PageNow", "2") && Shows("title_right", "城市夜景 7"));
            EngineHost.Back();
            Until(() => WelriRexPage.IsTopPage<PageTabPano360>());
        }

        [Fact]
        public void WithTheGazeCircleUpALongRestOnTheNextArrowPagesOnce()
        {
            Launch();
            Until(() => Shows("PageAll", "/ 2"));
            TapOn<YKCategoryItem>(c => c.categoryData != null && c.categoryData.name == "极限运动");
            Until(() => Shows("PageAll", "/ 3"));
            CardListPanel cards = Find<CardListPanel>(p => p.PageAll.text == "/ 3");
            EngineHost.RunSeconds(1);
            EngineHost.Key(KeyCode.U);
            // One frame runs after the U key so the key takes effect before the look begins.
            EngineHost.RunFrame();
            EngineHost.LookAt(cards.RightImg_CardBoard.gameObject);
            Until(() => cards.PageNow.text == "2");
            // Four more seconds of rest on the arrow must leave the page at 2, so paging happens
            // once per rest.
            EngineHost.RunSeconds(4);
            Assert.Equal("2", cards.PageNow.text);
        }

        [Fact]
        public void CinemaCategoryPagesItsPostersAndOpensItsMovieLibrary()
        {
            OpenCinemaCategory("电影");
            Until(() => Shows("YKTitleText", "深海探险") && Shows("hoverEndPageText", "2"));
            EngineHost.Swipe("left");
            Until(() => Shows("hoverCurrentPageText", "2") && Shows("YKTitleText", "机甲风暴"));
            // Inactive GiantScreenPanel objects are skipped, and only the one on screen has its
            // AllMovieBtn tapped.
            TapOn(Object.FindObjectsOfType<GiantScreenPanel>().First(p => p.gameObject.activeInHierarchy).AllMovieBtn.gameObject);
            // The library: five conditions at their first options and ten shows a page, the most watched first.
            Until(() => WelriRexPage.IsTopPage<PageMovieLibrary>() && Shows("YKTitleText", "未来边境") && Shows("hoverEndPageText", "2"));
            Assert.True(Shows("YKText", "最热"));
        }

        [Fact]
        public void MovieFromTheMovieLibraryPlaysAndBackReturnsToTheLibrarysCards()
        {
            OpenCinemaCategory("电影");
            Until(() => Shows("YKTitleText", "深海探险"));
            TapOn(Object.FindObjectsOfType<GiantScreenPanel>().First(p => p.gameObject.activeInHierarchy).AllMovieBtn.gameObject);
            TapOn<YKGiantScreenItem>(c => c.cardData != null && c.cardData.videoID == "m2012");
            Until(() => Playing("m2012"));
            EngineHost.RunSeconds(3);
            EngineHost.Back();
            // Back from the player returns to the library, not to the cinema tab, with its first
            // card shown again.
            Until(() => WelriRexPage.IsTopPage<PageMovieLibrary>() && Shows("YKTitleText", "未来边境"));
        }

        [Fact]
        public void CinemaTabOpensOnItsFirstCategoryAndTheNextArrowKeepsItsOnlyPage()
        {
            Launch();
            Until(() => Shows("PageAll", "/ 2"));
            TapTab("巨幕");
            Until(() => Shows("YKTitleText", "深海探险"));
            // The cinema tab's category list has only one page, so next must keep both categories
            // shown.
            TapOn(ViewOf<CategoryListPanel>("GiantScreenCatMediator").nextBT.gameObject);
            EngineHost.RunSeconds(1);
            Assert.True(Shows("YKText", "电影") && Shows("YKText", "纪录片"));
        }

        [Fact]
        public void MovieLibraryFiltersThenPlaysASeriesFirstEpisode()
        {
            OpenCinemaCategory("电影");
            Until(() => Shows("YKTitleText", "深海探险"));
            TapOn(Object.FindObjectsOfType<GiantScreenPanel>().First(p => p.gameObject.activeInHierarchy).AllMovieBtn.gameObject);
            Until(() => Shows("YKTitleText", "未来边境"));
            TapOn<YKMovieLibreryCategoryItem>(c => c.categoryData != null && c.categoryData.name == "类型");
            TapOn<YKScreenOptionsItem>(o => o.GetComponentsInChildren<Text>().Any(t => t.text == "科幻"));
            // After the filter the library fits on one page: "沙海寻踪" is shown and "未来边境" has
            // dropped out.
            Until(() => Shows("hoverEndPageText", "1") && Shows("YKTitleText", "沙海寻踪") && !Shows("YKTitleText", "未来边境"));
            TapOn<YKGiantScreenItem>(c => c.cardData != null && c.cardData.videoID == "m2005");
            // m2005 is a series, so choosing it plays its first episode, m2005e1.
            Until(() => Playing("m2005e1"));
        }
    }
}
