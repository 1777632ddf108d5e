using System.Collections.Generic;
using LorsaNex;
using UnityEngine;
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
        public PlaybackTests()
        {
            StartApp();
        }

        private static GalnetixMovieCtrl Decoder
        {
            get { return LorsaNexManager.movieCtrl; }
        }

        private string StreamOf(string vid, int seconds)
        {
            // The best stream the backend lists for a video, carrying its length.
            return BaseUrl + "/media/video/" + vid + "/mp4hd3.m3u8?duration=" + seconds * 1000;
        }

        private static void Play(string vid, int paid, double duration)
        {
            ShowPage<PagePlayVideo>(new ContentItemVO { type = 11, data = new ContentData { id = vid, name = vid, paid = paid, duration = duration } });
        }

        [Fact]
        public void CardPlaysTheStreamTheBackendGives()
        {
            // The user looks at the home page's card of v1001 and taps.
            TapOn<YKCardItem>(c => c.cardData != null && c.cardData.videoID == "v1001");
            Until(() => Playing("v1001"));

            Assert.True(WelriRexPage.IsTopPage<PagePlayVideo>());
            Assert.Equal(StreamOf("v1001", 120), Decoder.m_strFileName);
        }

        [Fact]
        public void EndOfVideoShowsTheResumePanelThenPlaysTheNext()
        {
            Play("v1001", 0, 120);
            Until(() => Playing("v1001"));

            ControlPanel.Seek(0.99f, Decoder.GetDuration() / 1000);
            ResumePlayPanel panel = ViewOf<ResumePlayPanel>("ResumePlayMediator");
            Until(() => panel.gameObject.activeInHierarchy);
            Assert.Equal("海上落日", panel.playNextLabel.text);

            // Nobody answers: the next video plays by itself.
            Until(() => Playing("v1002"));
            Assert.Equal(StreamOf("v1002", 157), Decoder.m_strFileName);
        }

        [Fact]
        public void TrialVideoStopsAtItsTrialLimitForAnOrdinaryUser()
        {
            Play("m2002", 1, 5460);
            Until(() => Playing("m2002"));

            // data.json gives m2002 a 240 s trial: an ordinary user's stream ends there, and the
            // end shows the trial-end message. The user skips to 218 s and watches on.
            Assert.Equal(240000, Decoder.GetDuration());
            ControlPanel.Seek(0.04f, 5460);
            TrySeeMessToatPanel trial = ViewOf<TrySeeMessToatPanel>("TrySeeMessToatMediator");
            Until(() => trial.TrySeeEndMessageEndNotLogin.activeInHierarchy, 30);

            // Back closes the message, and back again leaves the player.
            EngineHost.RunSeconds(1);
            EngineHost.Back();
            Until(() => !trial.gameObject.activeInHierarchy);
            EngineHost.RunSeconds(1);
            EngineHost.Back();
            Until(() => WelriRexPage.IsTopPage<PageTabPano360>());
        }

        [Fact]
        public void DecoderErrorShowsItsToast()
        {
            // A live-house show on air whose stream address the decoder can't open.
            ContentItemVO show = new ContentItemVO { type = 8, data = new ContentData { id = "6009", name = "6009", status = 1 } };
            show.data.streams = new List<LiveStream> { new LiveStream { address = "" } };
            ShowPage<PagePlayVideo>(show);

            GalnetixToast toast = null;
            Until(() => (toast = Object.FindObjectOfType<GalnetixToast>()) != null && toast.txtMsg.text == "播放失败，暂时不支持此格式");
            Assert.True(toast.noteGo.activeInHierarchy);
        }
    }
}
