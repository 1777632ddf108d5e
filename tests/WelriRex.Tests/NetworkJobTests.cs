using System;
using System.Linq;
using LorsaNex;
using UnityEngine;
using Xunit;

namespace WelriRex.Tests
{
    /// <summary>
    /// The device's network as the program joins it (the host sets EngineHost.InternetReachability):
    /// the carrier-data prompt before a video plays, the toast when the network goes while watching,
    /// a start without network, the host's system messages on the top bar; and the live tab's hover
    /// preview on its own player.
    /// </summary>
    public class NetworkJobTests : TestHost
    {
        private static void StartAndTapCard(string vid)
        {
            StartApp();
            TapOn<YKCardItem>(c => c.cardData != null && c.cardData.videoID == vid);
        }

        [Fact]
        public void OnCarrierDataTheVideoWaitsForTheUsersConsent()
        {
            EngineHost.InternetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
            StartAndTapCard("v1001");
            GameObject prompt = null;
            Until(() => (prompt = LorsaNexNetworkManager.Instance.networkSwitchPanel) != null && prompt.activeInHierarchy);
            // The card's tap holds input for 3 s.
            EngineHost.RunSeconds(3);
            Assert.False(LorsaNexManager.PLAYING);

            // The prompt's buttons (blank prefab: the app finds them by name, at the top).
            TapOn(GameObject.Find("ButtonContinue"));
            Until(() => Playing("v1001"));
            Assert.False(prompt.activeInHierarchy);
        }

        [Fact]
        public void WhenTheNetworkGoesWhileWatchingTheToastSaysSo()
        {
            StartAndTapCard("v1001");
            Until(() => Playing("v1001"));
            EngineHost.InternetReachability = NetworkReachability.NotReachable;
            GalnetixToast toast = UnityEngine.Object.FindObjectOfType<GalnetixToast>();
            Until(() => toast.noteGo.activeInHierarchy && toast.txtMsg.text == "当前无网络连接");
        }

        [Fact]
        public void BatteryMessageFromTheHostShowsOnTheTopBar()
        {
            StartApp();
            Assert.True(EngineHost.SendMessage("ReceiveMessage", "BatteryChanged", "45|2"));
            Find<UITopBarControl>(bar => bar._batteryText.text == "45%" && bar._batteryText.gameObject.activeInHierarchy);
        }

        [Fact]
        public void NormalPromptShowsItsSenderAndText()
        {
            StartApp();
            EngineHost.Key(KeyCode.F1);
            Until(() => Shows("Name", "应用名称") && Shows("Text", "normal"));
        }

        [Fact]
        public void StartedWithoutNetworkShowsTheLocalVideos()
        {
            EngineHost.InternetReachability = NetworkReachability.NotReachable;
            Backend.Stop();
            StartScene.Load();
            Until(() => WelriRexPage.IsTopPage<PageLocalVideo>());
        }

        [Fact]
        public void LiveTab_HoveringATrailerCardPlaysItsPreviewAndLookingAwayStopsIt()
        {
            StartApp();
            TapOn(UnityEngine.Object.FindObjectOfType<TabPanel>().itemLive.YKButton.gameObject);
            YKLiveCardItem card = Find<YKLiveCardItem>(c => c.cardData != null && c.cardData.name == "新品发布会");

            // Its trailer is v1001; the preview takes the stream service's first format, 3gphd.
            LivePreviewPlayerManager preview = LivePreviewPlayerManager.Instance;
            EngineHost.LookAt(card.gameObject);
            Until(() => LivePreviewPlayerManager.PLAYING && preview.movieCtrl.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING);
            Assert.Equal(BaseUrl + "/media/video/v1001/3gphd.m3u8?duration=120000", preview.movieCtrl.m_strFileName);
            Assert.True(preview.ScreenLivePreview[0].activeSelf);
            Assert.False(LorsaNexManager.PLAYING);

            EngineHost.LookAt(null);
            Until(() => !LivePreviewPlayerManager.PLAYING && preview.movieCtrl.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.NOT_READY);
            Assert.False(preview.ScreenLivePreview[0].activeSelf);
        }
    }
}
