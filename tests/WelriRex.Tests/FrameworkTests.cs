using UnityEngine;
using Xunit;

namespace WelriRex.Tests
{
    /// <summary>
    /// The app's framework as the program joins it: started from GalnetixStarter on the engine loop,
    /// the page stack through the Page* classes, the panel queue, and notifications under
    /// GalnetixNote's names reaching their mediators.
    /// </summary>
    public class FrameworkTests : TestHost
    {
        private static void EnterApp()
        {
            StartScene.Load();
            Until(() => WelriRexPage.IsTopPage<PageEnterApp>());
        }

        private static bool Shown(string mediatorName)
        {
            return ViewOf<Component>(mediatorName).gameObject.activeInHierarchy;
        }

        [Fact]
        public void PageStack_ShowExchangeCloseAndBack()
        {
            EnterApp();
            // The main tab replaces the entry page (exchange), so back on it quits the app.
            ApplicationFacade.Instance.SendNotification(GalnetixNote.SHOW_MAIN_TAB);
            Until(() => WelriRexPage.IsTopPage<PageTabPano360>());
            Assert.True(Shown("TabListMediator"));

            // A pop-up stays out of the stack.
            GalnetixToast.Show("toast", 1);
            Assert.True(WelriRexPage.IsTopPage<PageTabPano360>());

            // NeedBack leaves the page below shown.
            WelriRexPage.ShowPage<PageLogin>();
            Assert.True(WelriRexPage.IsTopPage<PageLogin>());
            Assert.True(Shown("TabListMediator"));
            WelriRexPage.ClosePage<PageLogin>();
            Assert.True(WelriRexPage.IsTopPage<PageTabPano360>());

            // HideOther hides the tab; back closes the top page and shows the tab again.
            WelriRexPage.ShowPage<PageSubCardList>();
            Assert.True(Shown("AlbumMediator"));
            Assert.False(Shown("TabListMediator"));
            EngineHost.Back();
            Until(() => WelriRexPage.IsTopPage<PageTabPano360>());
            Assert.False(Shown("AlbumMediator"));
            Assert.True(Shown("TabListMediator"));

            // Exchange puts the cinema tab in the 360 tab's place.
            WelriRexPage.ExchangePage<PageTabCinema>(null);
            Assert.True(WelriRexPage.IsTopPage<PageTabCinema>());
            Assert.False(Shown("CategoryListMediator"));
            Assert.True(Shown("GiantScreenCatMediator"));
            EngineHost.Back();
            Until(() => EngineHost.QuitRequested);
            Assert.True(WelriRexPage.IsTopPage<PageTabCinema>());
        }

        [Fact]
        public void PanelQueue_BuildsThePanelsBeforeTheAppStarts()
        {
            PanelResQueMgr queue = SingletonMono<PanelResQueMgr>.Instance;
            queue.used = true;
            GameObject starter = StartScene.Load();
            EngineHost.RunFrames(3);
            Assert.Null(starter.GetComponent<GalnetixApp>());

            Until(() => queue.resInited);
            Assert.NotNull(ApplicationFacade.Instance.RetrieveMediator("CardListMediator_SUBLIST"));
            Assert.NotNull(ApplicationFacade.Instance.RetrieveMediator("LivePreviewWonderfulClipsMediator"));
            Until(() => WelriRexPage.IsTopPage<PageEnterApp>());
            Assert.NotNull(starter.GetComponent<GalnetixApp>());
        }

        [Fact]
        public void Notifications_ReachTheirMediatorsUnderGalnetixNoteNames()
        {
            EnterApp();
            var confirm = (ConfirmToastMediator)ApplicationFacade.Instance.RetrieveMediator("Mediator");
            Assert.False(confirm.isShown);
            ApplicationFacade.Instance.SendNotification(GalnetixNote.POP_CONFIRM_TOAST, new ConfirmToastMediatorMessageVO(null, null, "?"));
            Assert.True(confirm.isShown);
            ApplicationFacade.Instance.SendNotification(GalnetixNote.HIDE_CONFIRM_TOAST);
            Assert.False(confirm.isShown);
        }
    }
}
