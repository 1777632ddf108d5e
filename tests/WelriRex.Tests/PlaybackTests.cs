using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LorsaNex;
using UnityEngine;
using VRStandardAssets.Utils;
using Xunit;

namespace WelriRex.Tests
{
    /// <summary>
    /// Playback as the program joins it: a card through PagePlayVideo, the play address from the
    /// stream service (the PlayManager replacement and the backend), the decoder stand-in, the end
    /// of a video, the trial limit and the decoder's errors.
    /// </summary>
    public class PlaybackTests : TestHost
    {
        private const BindingFlags Statics = BindingFlags.NonPublic | BindingFlags.Static;

        public PlaybackTests()
        {
            StartScene.Load();
            Until(() => WelriRexPage.IsTopPage<PageTabPano360>());
        }

        private static void Until(System.Func<bool> condition, float seconds = 10)
        {
            Assert.True(EngineHost.RunUntil(condition, seconds));
        }

        private static GalnetixMovieCtrl Decoder
        {
            get { return LorsaNexManager.movieCtrl; }
        }

        private static bool Playing(string vid)
        {
            // PLAYING: the first frame is on the screen.
            return LorsaNexManager.PLAYING && Decoder.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING
                && LorsaNexManager.CurrentPlayVideo != null && LorsaNexManager.CurrentPlayVideo.videoID == vid;
        }

        private string StreamOf(string vid)
        {
            // The best stream the backend lists for a video.
            return BaseUrl + "/media/video/" + vid + "/mp4hd3.m3u8";
        }

        private static void Play(string vid, int paid, double duration)
        {
            ContentItemVO item = new ContentItemVO { type = 11, data = new ContentData { id = vid, name = vid, paid = paid, duration = duration } };
            WelriRexIntent intent = new WelriRexIntent();
            intent.PutData("data", item);
            WelriRexPage.ShowPage<PagePlayVideo>(intent);
        }

        private static VideoControlPanelMediator ControlPanel
        {
            get { return (VideoControlPanelMediator)ApplicationFacade.Instance.RetrieveMediator("VideoControlPanelMediator"); }
        }

        [Fact]
        public void CardPlaysTheStreamTheBackendGives()
        {
            // The user looks at the home page's card of v1001 and taps.
            YKCardItem card = null;
            Until(() => (card = Object.FindObjectsOfType<YKCardItem>().FirstOrDefault(c => c.gameObject.activeInHierarchy && c.cardData != null && c.cardData.videoID == "v1001")) != null);
            EngineHost.LookAt(card.gameObject);
            EngineHost.RunFrame();
            EngineHost.Tap();
            Until(() => Playing("v1001"));

            Assert.True(WelriRexPage.IsTopPage<PagePlayVideo>());
            Assert.Equal(StreamOf("v1001"), Decoder.m_strFileName);
        }

        [Fact]
        public void EndOfVideoShowsTheResumePanelThenPlaysTheNext()
        {
            Play("v1001", 0, 120);
            Until(() => Playing("v1001"));

            ControlPanel.Seek(0.99f, Decoder.GetDuration() / 1000);
            ResumePlayPanel panel = (ResumePlayPanel)((PureMVC.Patterns.Mediator)ApplicationFacade.Instance.RetrieveMediator("ResumePlayMediator")).ViewComponent;
            Until(() => panel.gameObject.activeInHierarchy);
            Assert.Equal("海上落日", panel.playNextLabel.text);

            // Nobody answers: the next video plays by itself.
            Until(() => Playing("v1002"));
            Assert.Equal(StreamOf("v1002"), Decoder.m_strFileName);
        }

        [Fact]
        public void TrialVideoStopsAtItsTrialLimitForAnOrdinaryUser()
        {
            Play("m2002", 1, 5460);
            Until(() => Playing("m2002"));

            // The backend gives an ordinary user 300 s; the user skips to just before.
            ControlPanel.Seek(0.49f, 600);
            var trial = (TrySeeMessToatMediator)ApplicationFacade.Instance.RetrieveMediator("TrySeeMessToatMediator");
            Until(() => trial.isShown);
            Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED, Decoder.GetCurrentState());
            Assert.InRange(Decoder.GetSeekPosition() / 1000, 300, 302);

            // Nor does a seek past the limit go through.
            ControlPanel.Seek(0.9f, 600);
            Assert.InRange(Decoder.GetSeekPosition() / 1000, 300, 302);
        }

        [Fact]
        public void DecoderErrorShowsItsToast()
        {
            // A live-house show on air whose stream address the decoder can't open.
            ContentItemVO show = new ContentItemVO { type = 8, data = new ContentData { id = "6009", name = "6009", status = 1 } };
            show.data.streams = new List<LiveStream> { new LiveStream { address = "" } };
            WelriRexIntent intent = new WelriRexIntent();
            intent.PutData("data", show);
            WelriRexPage.ShowPage<PagePlayVideo>(intent);

            GalnetixToast toast = null;
            Until(() => (toast = Object.FindObjectOfType<GalnetixToast>()) != null && toast.txtMsg.text == "播放失败，暂时不支持此格式");
            Assert.True(toast.noteGo.activeInHierarchy);
        }
    }
}
