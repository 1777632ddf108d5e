/*
 * Drives the library screens the way a viewer would: it taps scene objects found by type and waits
 * with Until for text to appear in the visible UI. The constructor loads the start scene and waits
 * for the page counter to show 1, so the home grid is up before any tap. Shown collects the
 * visible, non-empty texts of one named Text object, and most assertions compare these as arrays.
 * OpenFromBar taps a button on the active LocalAndHistoryPanel, while Card and Row find a card or
 * a saved-term row by its data. History is seeded either by playing videos or by posting play logs
 * through HttpAPIManager. Device videos come from files written under DataRoot.
 */
using System;
using System.IO;
using System.Linq;
using LorsaNex;
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using WelriRex;
using Xunit;
using Object = UnityEngine.Object;

namespace WelriRex.Tests
{
    /// <summary>
    /// The user's library as the program joins it, from the home page's bar: the watch history
    /// (resume, paging, clear), the videos on the device, and search (hot words, saved terms, the
    /// result grid and its paging).
    /// </summary>
    public class LibraryJobTests : TestHost
    {
        public LibraryJobTests()
        {
            StartScene.Load();
            // A page counter showing 1 is taken as the home grid being laid out.
            Until(() => Shows("PageNow", "1"));
        }

        private static string[] Shown(string name)
        {
            // Only active objects with non-empty text count, so hidden templates and blank slots
            // on a short last page are left out. The order is whatever FindObjectsOfType returns.
            return Object.FindObjectsOfType<Text>().Where(t => t.gameObject.activeInHierarchy && t.name == name && t.text != "").Select(t => t.text).ToArray();
        }

        private static void OpenFromBar(Func<LocalAndHistoryPanel, VRInteractiveItem> button)
        {
            // The bar is looked up again on every call, taking the first active one.
            TapOn(button(Object.FindObjectsOfType<LocalAndHistoryPanel>().First(b => b.gameObject.activeInHierarchy)).gameObject);
        }

        private static T Card<T>(Func<ContentItemVO, bool> which) where T : BaseCardItem
        {
            // Cards without data are skipped, which leaves out empty grid slots.
            return Find<T>(c => c.cardData != null && which(c.cardData));
        }

        [Fact]
        public void WatchedVideoIsInTheHistoryAndResumesWhereTheUserLeft()
        {
            foreach (string vid in new[] { "v1001", "v1002" })
            {
                // Each video plays for 30 seconds of engine time before going back, so its history
                // entry holds a position near 30 s.
                TapOn(Card<YKCardItem>(c => c.videoID == vid).gameObject);
                Until(() => Playing(vid));
                EngineHost.RunSeconds(30);
                EngineHost.Back();
                Until(() => WelriRexPage.IsTopPage<PageTabPano360>());
                EngineHost.RunSeconds(4);
            }

            // Two watched videos, two cards, the latest first.
            OpenFromBar(b => b.BtnHistory);
            // The latest watched comes first, so v1002's title comes before v1001's.
            Until(() => Shows("txtTitle", "历史记录") && Shown("title_right").SequenceEqual(new[] { "海上落日", "雪山日出" }));
            Assert.Equal(2, Object.FindObjectsOfType<SubHistoryItem>().Count(c => c.gameObject.activeInHierarchy && c.cardData != null));
            TapOn(Card<SubHistoryItem>(c => c.videoID == "v1002").gameObject);
            Until(() => Playing("v1002"));
            // GetSeekPosition is in milliseconds. Dividing by 1000 gives seconds, and the 28 to 31
            // range allows for the frames around the 30 s watched.
            Assert.InRange(LorsaNexManager.movieCtrl.GetSeekPosition() / 1000, 28, 31);
            // Its controls show its recommendations.
            EngineHost.RunSeconds(3);
            // A tap on nothing brings up the player controls, where the recommendations are shown.
            TapOn(null);
            Find<VideoRecommendItem>(i => i.cardData != null);
        }

        [Fact]
        public void HistoryAlbumCardShowsItsTitleAndOpensTheAlbum()
        {
            bool done = false;
            // A play log with boxType 4 and box id 301 puts an album into the history without
            // playing anything. The callback sets done when the backend answers.
            HttpAPIManager.ReportPlayLogPlayVideo(new HistoryUploadVO { boxId = "301", boxType = 4, objId = "v1301", objType = 1, seconds = 30, percent = 0.1 }, m => done = true);
            Until(() => done);
            OpenFromBar(b => b.BtnHistory);
            Until(() => Shows("title_right", "城市夜景合集"));
            // isAlbum marks the card built from that box entry.
            TapOn(Card<SubHistoryItem>(c => c.isAlbum).gameObject);
            Until(() => WelriRexPage.IsTopPage<PageSubCardList>() && Shows("txtTitle", "城市夜景合集") && Shows("title_right", "城市夜景 1"));
        }

        [Fact]
        public void HistoryVideoWithoutABoxPlaysWithItsRecommendations()
        {
            bool done = false;
            // A boxType of -1 makes an entry with no box, a single video.
            HttpAPIManager.ReportPlayLogPlayVideo(new HistoryUploadVO { boxType = -1, objId = "v1002", objType = 1, seconds = 30, percent = 0.1 }, m => done = true);
            Until(() => done);
            OpenFromBar(b => b.BtnHistory);
            TapOn(Card<SubHistoryItem>(c => c.videoID == "v1002").gameObject);
            Until(() => Playing("v1002"));
            EngineHost.RunSeconds(3);
            TapOn(null);
            Find<VideoRecommendItem>(i => i.cardData != null);
        }

        [Fact]
        public void HistoryPagesTwelveAtATimeAndTheCleanButtonEmptiesItAfterTheUserConfirms()
        {
            // Thirteen play logs for v1101 to v1113. The format "00" pads the number, so i = 1
            // gives v1101 and i = 13 gives v1113.
            for (int i = 1; i <= 13; i++)
            {
                bool done = false;
                HttpAPIManager.ReportPlayLogPlayVideo(new HistoryUploadVO { objType = 1, objId = "v11" + i.ToString("00"), seconds = 30, percent = 0.1 }, m => done = true);
                // Each log waits for its answer before the next is posted, so their order is
                // fixed.
                Until(() => done);
            }
            OpenFromBar(b => b.BtnHistory);
            // At twelve a page, the first page shows 12 of the 13 entries.
            Until(() => Shown("title_right").Length == 12);
            EngineHost.Swipe("left");
            // The first watched is the oldest: alone on page 2.
            Until(() => Shown("title_right").SequenceEqual(new[] { "高空跳伞" }));

            // The clean button is on the active sub panel, and tapping it only opens a confirm
            // dialog.
            TapOn(Object.FindObjectsOfType<SubLocalHistoryPanel>().First(p => p.gameObject.activeInHierarchy).BtnHistoryClean.gameObject);
            TwoConfirmationPanel confirm = null;
            // The assignment inside the condition keeps the panel that was found, for the tap
            // below.
            Until(() => (confirm = Object.FindObjectsOfType<TwoConfirmationPanel>().FirstOrDefault(p => p.gameObject.activeInHierarchy)) != null);
            Assert.True(Shows("Text", "是否清空历史记录"));
            TapOn(confirm.BtnConfirmDelete.gameObject);
            // Both the empty list and the empty-state panel are required, since an empty list
            // alone could also mean nothing has loaded yet.
            Until(() => Shown("title_right").Length == 0 && EmpityPanel.Instance.isActiveAndEnabled);

            // Reopened, the backend's history is empty too.
            EngineHost.Back();
            Until(() => WelriRexPage.IsTopPage<PageTabPano360>());
            OpenFromBar(b => b.BtnHistory);
            Until(() => WelriRexPage.IsTopPage<PageHistoryVideo>());
            // Two seconds let any reply arrive before the list is checked to still be empty.
            EngineHost.RunSeconds(2);
            Assert.Empty(Shown("title_right"));
        }

        [Fact]
        public void VideosOnTheDeviceListTwelveAPageAndPlayFromTheirFile()
        {
            string folder = Path.Combine(DataRoot, "DCIM");
            Directory.CreateDirectory(folder);
            // Thirteen one-byte files with write times on consecutive days, so clip13 is the
            // newest and clip1 the oldest.
            for (int i = 1; i <= 13; i++)
            {
                string file = Path.Combine(folder, "clip" + i + ".mp4");
                File.WriteAllBytes(file, new byte[1]);
                File.SetLastWriteTimeUtc(file, new DateTime(2020, 1, i));
            }
            OpenFromBar(b => b.BtnLocalVideos);
            Until(() => Shows("txtTitle", "本地视频") && Shown("title_right").Length == 12);
            // The newest file, clip13, is on the first page.
            Assert.True(Shows("title_right", "clip13"));

            // The oldest file is alone on page 2.
            EngineHost.Swipe("left");
            Until(() => Shown("title_right").SequenceEqual(new[] { "clip1" }));
            TapOn(Card<SubHistoryItem>(c => c.isLocalVideo).gameObject);
            Until(() => LorsaNexManager.PLAYING);
            Assert.Equal("file://" + Path.Combine(folder, "clip1.mp4"), LorsaNexManager.movieCtrl.m_strFileName);
        }

        [Fact]
        public void SearchShowsFiveHotWordsAndTheSavedTermsAndAHotWordSearchesIt()
        {
            // Saved terms are a single PlayerPrefs string joined by "|", newest first. The test
            // seeds two.
            PlayerPrefs.SetString("searchHistory", "h|极光");
            OpenFromBar(b => b.BtnSearch);
            Until(() => WelriRexPage.IsTopPage<PageSearch>() && Shown("num").Length == 5);
            // The five rank numbers are compared after sorting, since the order of the found
            // objects is not fixed.
            Assert.Equal(new[] { "1", "2", "3", "4", "5" }, Shown("num").OrderBy(n => n));
            Assert.DoesNotContain("攀岩", Shown("videoTitle"));

            // A hot word is searched as text; its results page names it, and it heads the saved terms.
            TapOn(Object.FindObjectsOfType<SearchHotItem>().First(h => h.gameObject.activeInHierarchy && h.videoTitle.text == "极光之夜").gameObject);
            Until(() => WelriRexPage.IsTopPage<PageSearchResult>() && Shows("SearchResultTitle", "极光之夜") && Shows("YKTitleText", "极光之夜"));
            EngineHost.Back();
            Until(() => WelriRexPage.IsTopPage<PageSearch>());
            // The searched hot word is put in front of the terms that were already saved.
            Assert.Equal("极光之夜|h|极光", PlayerPrefs.GetString("searchHistory"));

            // The clear button empties them.
            TapOn(Object.FindObjectsOfType<SearchPanel>().First().BtnClearHis.gameObject);
            // Checked right after the tap without Until, so clearing takes effect within the tap
            // itself.
            Assert.True(Object.FindObjectsOfType<SearchPanel>().First().noHistory.activeInHierarchy);
            Assert.False(PlayerPrefs.HasKey("searchHistory"));
        }

        [Fact]
        public void WithTheGazeCircleUpRestingTheGazeOnAnArrowPagesTheResults()
        {
            PlayerPrefs.SetString("searchHistory", "h");
            OpenFromBar(b => b.BtnSearch);
            // The saved term "h" gives two pages of results.
            TapOn(Row("h").gameObject);
            Until(() => Shows("hoverEndPageText", "2"));
            SearchResultPanel results = Object.FindObjectsOfType<SearchResultPanel>().First(p => p.gameObject.activeInHierarchy);

            // U shows the gaze circle: a 2.5 s rest on the next arrow clicks it, with no tap.
            EngineHost.RunSeconds(1);
            // U and J switch the gaze circle on and off. One frame after each key lets the change
            // apply before the gaze moves.
            EngineHost.Key(KeyCode.U);
            EngineHost.RunFrame();
            EngineHost.LookAt(results.RightImg_CardBoard.gameObject);
            // Until waits out the 2.5 s gaze rest that turns to page 2.
            Until(() => Shows("hoverCurrentPageText", "2"));
            // J hides it: a rest on the previous arrow does nothing.
            EngineHost.Key(KeyCode.J);
            EngineHost.RunFrame();
            EngineHost.LookAt(results.LeftImg_CardBoard.gameObject);
            // Three seconds is longer than the 2.5 s rest. Page 2 still showing afterwards means
            // the hidden circle clicked nothing.
            EngineHost.RunSeconds(3);
            Assert.True(Shows("hoverCurrentPageText", "2"));
        }

        [Fact]
        public void TermTypedOnTheKeyboardsKeysIsSearched()
        {
            OpenFromBar(b => b.BtnSearch);
            Until(() => WelriRexPage.IsTopPage<PageSearch>() && YTapping.YKeyManager.keyboard.gameObject.activeInHierarchy);
            // Each letter is typed by tapping the on-screen key whose normal label matches it.
            foreach (char c in "gaokong")
                TapOn<YTapping.YKey>(k => k.keyWordNormal == c.ToString());
            // The function key submits the typed term.
            TapOn<YTapping.YKey>(k => k.keyType == YTapping.YKey.KeyType.FUNCTION);
            // The results title repeats the typed letters, while a card title shows what the
            // letters matched.
            Until(() => WelriRexPage.IsTopPage<PageSearchResult>() && Shows("SearchResultTitle", "gaokong") && Shows("YKTitleText", "高空跳伞"));
        }

        [Fact]
        public void SearchResultsPageBySwipeAndOpenTheChosenOne()
        {
            PlayerPrefs.SetString("searchHistory", "h");
            OpenFromBar(b => b.BtnSearch);
            // A saved term in letters is searched by pinyin: 13 titles, 10 a page.
            TapOn(Row("h").gameObject);
            // 13 titles at 10 a page make 2 pages: 10 on the first and 3 on the second.
            Until(() => Shows("SearchNoResultText", "为您搜索到以下结果") && Shown("YKTitleText").Length == 10 && Shows("hoverEndPageText", "2"));

            EngineHost.Swipe("left");
            Until(() => Shows("hoverCurrentPageText", "2") && Shown("YKTitleText").Length == 3 && Shows("YKTitleText", "海洋"));
            EngineHost.Swipe("right");
            Until(() => Shows("hoverCurrentPageText", "1") && Shown("YKTitleText").Length == 10);

            TapOn(Object.FindObjectsOfType<YKSearchResultItem>().First(c => c.gameObject.activeInHierarchy && c.cardData != null && c.cardData.videoID == "v1002").gameObject);
            Until(() => Playing("v1002"));
        }

        private static SearchHistoryItem Row(string term)
        {
            // Matches the row whose title text equals the term exactly.
            return Find<SearchHistoryItem>(h => h.videoTitle.text == term);
        }
    }
}
