using Xunit;

namespace WelriRex.Tests
{
    /// <summary>
    /// The start as the program joins it: GalnetixStarter on the engine loop, the launch intent from
    /// the Android host, the default tab from the backend with its categories and first card page,
    /// and the start with the backend down (back on a tab page: FrameworkTests).
    /// </summary>
    public class StartTests : TestHost
    {
        [Fact]
        public void Start_EnterAppThenDefaultTabWithCategoriesAndFirstCardPage()
        {
            StartScene.Load();
            Until(() => WelriRexPage.IsTopPage<PageEnterApp>());
            // A plain launch (no extras) opens the backend's default tab, the 360° tab.
            Until(() => WelriRexPage.IsTopPage<PageTabPano360>());
            // The category bar's first page of five.
            Until(() => Shows("YKText", "风景") && Shows("YKText", "城市"));
            Assert.False(Shows("YKText", "旅行"));
            // The first category's first page of 9 cards at 6 a page.
            Until(() => Shows("PageNow", "1") && Shows("PageAll", "/ 2"));
        }

        [Fact]
        public void BackendDown_ToastThenRetryLoadsTheCategories()
        {
            int port = new System.Uri(BaseUrl).Port;
            Backend.Stop();
            StartScene.Load();
            // The default tab falls back to 360°, whose category load fails: the toast, then a retry every 5 s.
            Until(() => WelriRexPage.IsTopPage<PageTabPano360>());
            Until(() => Shows("txtMsg", GalnetixToast.TOAST_DATA_FAIL));
            Backend.Start(port);
            Until(() => Shows("YKText", "风景"), 6);
        }
    }
}
