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
            Until(() => Shows("PageNow", "1"));
        }

        private static void Until(Func<bool> condition, float seconds = 10)
        {
            Assert.True(EngineHost.RunUntil(condition, seconds));
        }

        private static bool Shows(string name, string text)
        {
            return Object.FindObjectsOfType<Text>().Any(t => t.gameObject.activeInHierarchy && t.name == name && t.text == text);
        }

        private static string[] Shown(string name)
        {
            return Object.FindObjectsOfType<Text>().Where(t => t.gameObject.activeInHierarchy && t.name == name && t.text != "").Select(t => t.text).ToArray();
        }

        private static void Click(Component target)
        {
            // Two taps within 0.3 s make a double tap.
            EngineHost.RunSeconds(0.4f);
            EngineHost.LookAt(target.gameObject);
            EngineHost.RunFrame();
            EngineHost.Tap();
            EngineHost.RunFrames(2);
        }

        private static void OpenFromBar(Func<LocalAndHistoryPanel, VRInteractiveItem> button)
        {
            Click(button(Object.FindObjectsOfType<LocalAndHistoryPanel>().First(b => b.gameObject.activeInHierarchy)));
        }

        private static T Card<T>(Func<ContentItemVO, bool> which) where T : BaseCardItem
        {
            T card = null;
            Until(() => (card = Object.FindObjectsOfType<T>().FirstOrDefault(c => c.gameObject.activeInHierarchy && c.cardData != null && which(c.cardData))) != null);
            return card;
        }

        private static bool Playing(string vid)
        {
            return LorsaNexManager.PLAYING && LorsaNexManager.CurrentPlayVideo != null && LorsaNexManager.CurrentPlayVideo.videoID == vid;
        }

        [Fact]
        public void WatchedVideoIsInTheHistoryAndResumesWhereTheUserLeft()
        {
            Click(Card<YKCardItem>(c => c.videoID == "v1002"));
            Until(() => Playing("v1002"));
            EngineHost.RunSeconds(30);
            EngineHost.Back();
            Until(() => WelriRexPage.IsTopPage<PageTabPano360>());
            EngineHost.RunSeconds(4);

            OpenFromBar(b => b.BtnHistory);
            Until(() => Shows("txtTitle", "历史记录") && Shows("title_right", "海上落日"));
            Click(Card<SubHistoryItem>(c => c.videoID == "v1002"));
            Until(() => Playing("v1002"));
            Assert.InRange(LorsaNexManager.movieCtrl.GetSeekPosition() / 1000, 28, 31);
        }

        [Fact]
        public void HistoryPagesTwelveAtATimeAndTheCleanButtonEmptiesItAfterTheUserConfirms()
        {
            for (int i = 1; i <= 13; i++)
            {
                bool done = false;
                HttpAPIManager.ReportPlayLogPlayVideo(new HistoryUploadVO { objType = 1, objId = "v11" + i.ToString("00"), seconds = 30, percent = 0.1 }, m => done = true);
                Until(() => done);
            }
            OpenFromBar(b => b.BtnHistory);
            Until(() => Shown("title_right").Length == 12);
            EngineHost.Swipe("left");
            // The first watched is the oldest: alone on page 2.
            Until(() => Shown("title_right").SequenceEqual(new[] { "高空跳伞" }));

            Click(Object.FindObjectsOfType<SubLocalHistoryPanel>().First(p => p.gameObject.activeInHierarchy).BtnHistoryClean);
            TwoConfirmationPanel confirm = null;
            Until(() => (confirm = Object.FindObjectsOfType<TwoConfirmationPanel>().FirstOrDefault(p => p.gameObject.activeInHierarchy)) != null);
            Assert.True(Shows("Text", "是否清空历史记录"));
            Click(confirm.BtnConfirmDelete);
            Until(() => Shown("title_right").Length == 0 && EmpityPanel.Instance.isActiveAndEnabled);

            // Reopened, the backend's history is empty too.
            EngineHost.Back();
            Until(() => WelriRexPage.IsTopPage<PageTabPano360>());
            OpenFromBar(b => b.BtnHistory);
            Until(() => WelriRexPage.IsTopPage<PageHistoryVideo>());
            EngineHost.RunSeconds(2);
            Assert.Empty(Shown("title_right"));
        }

        [Fact]
        public void VideosOnTheDeviceListTwelveAPageAndPlayFromTheirFile()
        {
            string folder = Path.Combine(DataRoot, "DCIM");
            Directory.CreateDirectory(folder);
            for (int i = 1; i <= 13; i++)
            {
                string file = Path.Combine(folder, "clip" + i + ".mp4");
                File.WriteAllBytes(file, new byte[1]);
                File.SetLastWriteTimeUtc(file, new DateTime(2020, 1, i));
            }
            OpenFromBar(b => b.BtnLocalVideos);
            Until(() => Shows("txtTitle", "本地视频") && Shown("title_right").Length == 12);
            Assert.True(Shows("title_right", "clip13"));

            // The oldest file is alone on page 2.
            EngineHost.Swipe("left");
            Until(() => Shown("title_right").SequenceEqual(new[] { "clip1" }));
            Click(Card<SubHistoryItem>(c => c.isLocalVideo));
            Until(() => LorsaNexManager.PLAYING);
            Assert.Equal("file://" + Path.Combine(folder, "clip1.mp4"), LorsaNexManager.movieCtrl.m_strFileName);
        }

        [Fact]
        public void SearchShowsFiveHotWordsAndTheSavedTermsAndAHotWordSearchesIt()
        {
            PlayerPrefs.SetString("searchHistory", "h|极光");
            OpenFromBar(b => b.BtnSearch);
            Until(() => WelriRexPage.IsTopPage<PageSearch>() && Shown("num").Length == 5);
            Assert.Equal(new[] { "1", "2", "3", "4", "5" }, Shown("num").OrderBy(n => n));
            Assert.DoesNotContain("攀岩", Shown("videoTitle"));

            // A hot word is searched as text; its results page names it, and it heads the saved terms.
            Click(Object.FindObjectsOfType<SearchHotItem>().First(h => h.gameObject.activeInHierarchy && h.videoTitle.text == "极光之夜"));
            Until(() => WelriRexPage.IsTopPage<PageSearchResult>() && Shows("SearchResultTitle", "极光之夜") && Shows("YKTitleText", "极光之夜"));
            EngineHost.Back();
            Until(() => WelriRexPage.IsTopPage<PageSearch>());
            Assert.Equal("极光之夜|h|极光", PlayerPrefs.GetString("searchHistory"));

            // The clear button empties them.
            Click(Object.FindObjectsOfType<SearchPanel>().First().BtnClearHis);
            Assert.True(Object.FindObjectsOfType<SearchPanel>().First().noHistory.activeInHierarchy);
            Assert.False(PlayerPrefs.HasKey("searchHistory"));
        }

        [Fact]
        public void SearchResultsPageBySwipeAndOpenTheChosenOne()
        {
            PlayerPrefs.SetString("searchHistory", "h");
            OpenFromBar(b => b.BtnSearch);
            // A saved term in letters is searched by pinyin: 13 titles, 10 a page.
            Click(Row("h"));
            Until(() => Shows("SearchNoResultText", "为您搜索到以下结果") && Shown("YKTitleText").Length == 10 && Shows("hoverEndPageText", "2"));

            EngineHost.Swipe("left");
            Until(() => Shows("hoverCurrentPageText", "2") && Shown("YKTitleText").Length == 3 && Shows("YKTitleText", "海洋"));
            EngineHost.Swipe("right");
            Until(() => Shows("hoverCurrentPageText", "1") && Shown("YKTitleText").Length == 10);

            Click(Object.FindObjectsOfType<YKSearchResultItem>().First(c => c.gameObject.activeInHierarchy && c.cardData != null && c.cardData.videoID == "v1002"));
            Until(() => Playing("v1002"));
        }

        private static SearchHistoryItem Row(string term)
        {
            SearchHistoryItem row = null;
            Until(() => (row = Object.FindObjectsOfType<SearchHistoryItem>().FirstOrDefault(h => h.gameObject.activeInHierarchy && h.videoTitle.text == term)) != null);
            return row;
        }
    }
}
