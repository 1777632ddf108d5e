using System.Collections.Generic;
using UnityEngine;
using VRStandardAssets.Utils;
using Xunit;

namespace WelriRex.Tests
{
    /// <summary>
    /// The views: a gaze and a tap reach a panel's mediator through VREyeRaycaster, VRInput and
    /// VRInteractiveItem; and the rules the live preview panels decide themselves.
    /// </summary>
    public class ViewTests : TestHost
    {
        private readonly List<string> m_Mediators = new List<string>();
        private readonly List<string> m_Proxies = new List<string>();

        public ViewTests()
        {
            // The head as the start scene holds it: the gaze ray and the touchpad.
            GameObject head = new GameObject("Head");
            head.AddComponent<VRInput>();
            head.AddComponent<VREyeRaycaster>();
            // A release within 0.3 s of the last one (at time 0) would count as a double click.
            EngineHost.RunSeconds(0.5f);
        }

        public override void Dispose()
        {
            foreach (string name in m_Mediators)
                ApplicationFacade.Instance.RemoveMediator(name);
            foreach (string name in m_Proxies)
                ApplicationFacade.Instance.RemoveProxy(name);
            base.Dispose();
        }

        // The live preview screen as its loader builds it.
        private static GameObject LoadLivePreview()
        {
            return GameObject.Instantiate(Resources.Load("UI/LivePreviewPanel") as GameObject) as GameObject;
        }

        private static ContentItemVO Show(string name, string intro)
        {
            return new ContentItemVO { data = new ContentData { name = name, intro = intro, place = "Hall 1", beginTime = "2030-01-01 20:00:00" } };
        }

        [Fact]
        public void TapOnNextArrowOfLastClipsPageGoesBackToFirstPage()
        {
            LivePreviewWonderfulClipsPanel panel = LoadLivePreview().GetComponentInChildren<LivePreviewWonderfulClipsPanel>();
            LivePreviewWonderfulClipsProxy proxy = new LivePreviewWonderfulClipsProxy();
            for (int i = 0; i < 5; i++)
                proxy.receiveContents.Add(Show("clip " + i, ""));
            ApplicationFacade.Instance.RegisterProxy(proxy);
            m_Proxies.Add(LivePreviewWonderfulClipsProxy.NAME);
            ApplicationFacade.Instance.RegisterMediator(new LivePreviewWonderfulClipsMediator(panel, LivePreviewWonderfulClipsMediator.NAME));
            m_Mediators.Add(LivePreviewWonderfulClipsMediator.NAME);
            proxy.flipUpdateData(3);
            panel.ShowView();
            panel.UpdateScrollbarByPageNum(proxy.CurrentPage, proxy.VideoWonderfulClipsPageCount);

            // On the last page the next arrow is still there, and wraps around.
            Assert.True(panel.nextButton.gameObject.activeInHierarchy);
            TapOn(panel.nextButton.gameObject);
            Assert.Equal(1, proxy.CurrentPage);
            Assert.Equal(new[] { "clip 0", "clip 1" }, new[] { proxy.Items[0].videoTitle, proxy.Items[1].videoTitle });

            // And from the first page the previous arrow goes to the last one. (The mediator hid
            // the panel on the refresh: no live preview page is on top here.)
            panel.ShowView();
            panel.UpdateScrollbarByPageNum(1, proxy.VideoWonderfulClipsPageCount);
            TapOn(panel.previousButton.gameObject);
            Assert.Equal(3, proxy.CurrentPage);
        }

        [Fact]
        public void InfoPanelFitsTitleAndScrollsDescOnlyWhileLookedAt()
        {
            GameObject preview = LoadLivePreview();
            LivePreviewInfoPanel info = preview.transform.Find("Canvas/PosterPanel/InfoPanel").GetComponent<LivePreviewInfoPanel>();
            LivePreviewInfoMediator mediator = new LivePreviewInfoMediator(info, LivePreviewInfoMediator.NAME);
            ApplicationFacade.Instance.RegisterMediator(mediator);
            m_Mediators.Add(LivePreviewInfoMediator.NAME);

            string title = new string('演', 40);
            // 14 points a character: 2000 characters on 600 wide lines make 47 lines.
            mediator.refreshPanel(Show(title, new string('介', 2000)));
            Assert.NotEqual(title, info.titleLabel.text);
            Assert.True(info.titleLabel.preferredWidth <= 350, info.titleLabel.text);
            float top = info.descLabel.transform.localPosition.y;

            // Slides don't scroll while the gaze is elsewhere.
            ApplicationFacade.Instance.SendNotification(GalnetixNote.INPUT_SLIDING_DOWN);
            Assert.Equal(top, info.descLabel.transform.localPosition.y);

            EngineHost.LookAt(info.descArea.gameObject);
            EngineHost.RunFrame();
            for (int i = 0; i < 60; i++)
                ApplicationFacade.Instance.SendNotification(GalnetixNote.INPUT_SLIDING_DOWN);
            // 47 lines, 4 in view: it stops with the last line at the bottom.
            Assert.Equal(top + 43 * info.descLineHeight, info.descLabel.transform.localPosition.y, 3);
            ApplicationFacade.Instance.SendNotification(GalnetixNote.INPUT_SLIDING_UP);
            Assert.Equal(top + 42 * info.descLineHeight, info.descLabel.transform.localPosition.y, 3);
        }
    }
}
