/*
 * Drives the running app through its facade and scene objects, then waits for backend answers to
 * show up in proxies, notifications and user state. The constructor loads the start scene and
 * blocks until the entry page is on top, so every test starts from the same page. Tests that watch
 * notifications call Record first. Record registers a Recorder mediator, which appends each
 * matching notification to the shared m_Notes list, and the test then polls that list with Until.
 * Proxies are fetched by their registered name and cast to the type the test asks for.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using VRStandardAssets.Utils;
using Xunit;

namespace WelriRex.Tests
{
    /// <summary>
    /// The HTTP and data layer as the program joins it: the app started from GalnetixStarter, its
    /// commands and proxies loading through CgiManager, HttpAPIManager and WWWHelper from the backend
    /// replacement (started in this process by TestHost).
    /// </summary>
    public class HttpDataTests : TestHost
    {
        /// <summary>
        /// Filled by the Recorder and read by the tests. It starts empty for each test because
        /// xUnit builds a new class instance per test.
        /// </summary>
        private readonly List<INotification> m_Notes = new List<INotification>();

        public HttpDataTests()
        {
            StartScene.Load();
            // Until polls the condition. Without this wait, tests would send notifications before
            // the entry page is shown.
            Until(() => WelriRexPage.IsTopPage<PageEnterApp>());
        }

        // Keeps the notifications of these names that the app sends.
        private class Recorder : Mediator
        {
            private readonly string[] m_Names;
            private readonly List<INotification> m_Notes;

            /// <summary>
            /// The mediator name is fixed and the view component is null, because this mediator
            /// only listens.
            /// </summary>
            public Recorder(string[] names, List<INotification> notes) : base("HttpDataTests.Recorder", null)
            {
                m_Names = names;
                m_Notes = notes;
            }

            /// <summary>
            /// The facade reads these names to route notifications, so only the names passed to
            /// Record reach HandleNotification.
            /// </summary>
            public override IEnumerable<string> ListNotificationInterests { get { return m_Names; } }

            public override void HandleNotification(INotification notification)
            {
                // Notifications are appended in order of arrival, so m_Notes[0] is the first
                // matching one.
                m_Notes.Add(notification);
            }
        }

        private void Record(params string[] names)
        {
            ApplicationFacade.Instance.RegisterMediator(new Recorder(names, m_Notes));
        }

        /// <summary>
        /// Fails with an invalid cast if the proxy registered under that name is not a T.
        /// </summary>
        private static T Proxy<T>(string name)
        {
            return (T)ApplicationFacade.Instance.RetrieveProxy(name);
        }

        /// <summary>
        /// Joins the items' videoID values with commas: v1001 and v1002 become "v1001,v1002". An
        /// empty list gives an empty string, so the StartsWith and equality checks keep failing
        /// until cards load.
        /// </summary>
        private static string Ids(IEnumerable<ContentItemVO> items)
        {
            return string.Join(",", items.Select(i => i.videoID));
        }

        [Fact]
        public void Pano360ListsItsCategoriesAndPagesACategorysCards()
        {
            ApplicationFacade.Instance.SendNotification(GalnetixNote.SHOW_MAIN_TAB);
            CategoryListProxy categories = Proxy<CategoryListProxy>("CategoryListProxy");
            CardListProxy cards = Proxy<CardListProxy>("CardListProxy");
            // Both proxies fill from backend replies, so the lists are checked only once both hold
            // something.
            Until(() => categories.Items.Count > 0 && cards.Items.Count > 0);

            // Category 76 is dropped; the first category's first page of six comes with it.
            Assert.Equal(12, categories.Items.Count);
            Assert.Equal(new[] { "风景", "极限运动", "音乐现场" }, categories.Items.Take(3).Select(c => c.name));
            Assert.DoesNotContain(categories.Items, c => c.name == "内部测试");
            // Six ids from the first category show the card proxy loads pages of six.
            Assert.Equal("v1001,v1002,v1003,v1004,v1005,v1006", Ids(cards.Items));

            YKCategoryItem sports = Object.FindObjectsOfType<YKCategoryItem>()
                .First(i => i.gameObject.activeInHierarchy && i.categoryData != null && i.categoryData.name == "极限运动");
            // What a gaze and a tap on the tab end in.
            sports.GetComponent<VRInteractiveItem>().Click();
            // The tab click replaces the card list, and the prefix check waits for the new
            // category's first card.
            Until(() => Ids(cards.Items).StartsWith("v1101"));

            // A swipe loads the next page of the 14.
            ApplicationFacade.Instance.SendNotification("INPUT_SLIDE_LEFT");
            // With 14 videos at six a page, page two holds v1107 to v1112 and a third page would
            // hold the last two.
            Until(() => Ids(cards.Items) == "v1107,v1108,v1109,v1110,v1111,v1112");
            Assert.Equal(14, GalnetixDataManager.currentActiveCategory.TotalVideoCount);
        }

        [Fact]
        public void SearchWithNoMatchRecommends()
        {
            // Registered before the search so neither reply can be missed. Both names are watched
            // so the test can tell which one the app sent.
            Record("SEARCH_RESULT_BACK", "SEARCH_RECOMAND_BACK");
            WelriRexPage.ShowPage<PageSearch>();
            SearchPanel search = Object.FindObjectsOfType<SearchPanel>().First();
            // One engine frame runs so the newly shown panel is updated before searchString is
            // called.
            EngineHost.RunFrame();

            search.searchString("没有的节目");
            // Exactly one notification is expected: a search with no match answers with the
            // recommendation reply instead of a result reply.
            Until(() => m_Notes.Count == 1);
            Assert.Equal("SEARCH_RECOMAND_BACK", m_Notes[0].Name);
            Assert.Equal(6, ((ResultRecomand)m_Notes[0].Body).recommended.Count);
        }

        [Fact]
        public void SignInWithAWrongPasswordAsksForACaptchaThenTheRightOneSignsIn()
        {
            WelriRexPage.ShowPage<PageLogin>();
            LoginPanel panel = Object.FindObjectsOfType<LoginPanel>().First();
            // The captcha key is private, so it is read by reflection. It stays null until the
            // backend asks for a captcha.
            FieldInfo captchaKey = typeof(LoginPanel).GetField("mCaptchaKey", BindingFlags.NonPublic | BindingFlags.Instance);

            panel.OnLoginClick("viewer@example.com", "wrong", null, null);
            Until(() => captchaKey.GetValue(panel) != null);
            Assert.True(Shows("txtMsg", "账号或密码错误"));
            Assert.False(GalnetixUserManager.Instance.isLogin);

            string key = (string)captchaKey.GetValue(panel);
            // The right password is sent together with the captcha answer that Backend.Users gives
            // for that same key.
            panel.OnLoginClick("viewer@example.com", "viewer-pass", Backend.Users.CaptchaAnswer(key), key);
            Until(() => GalnetixUserManager.Instance.isLogin);
            Assert.Equal("10001", GalnetixUserManager.Instance.userId);
        }
    }
}
