using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using LorsaNex;
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using Xunit;

// The engine stand-in, the app's singletons and the settings are process-wide: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WelriRex.Tests
{
    /// <summary>
    /// The shared test host: a fresh temp folder for the engine's data (UNITY_DATA_ROOT) and its
    /// PlayerPrefs file (UNITY_PLAYERPREFS), the backend replacement started in this process on a
    /// free 127.0.0.1 port with the app's Constants pointed at it, the engine reset, and the app's
    /// process-wide state (the facade, the page stack) cleared so each test starts a new app.
    /// Use it as a base class (xunit makes one per test and disposes it) or with `using`.
    /// </summary>
    public class TestHost : IDisposable
    {
        public Backend.BackendServer Backend { get; private set; }
        public string BaseUrl { get; private set; }
        public string DataRoot { get; private set; }

        public TestHost()
        {
            DataRoot = Path.Combine(Path.GetTempPath(), "welrirex-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataRoot);
            Environment.SetEnvironmentVariable("UNITY_DATA_ROOT", DataRoot);
            Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(DataRoot, "playerprefs.txt"));
            Backend = new Backend.BackendServer();
            BaseUrl = Backend.Start(0);
            Constants.SetBelteTecDomain(BaseUrl);
            EngineHost.Reset();
            ResetApp();
        }

        private static void ResetApp()
        {
            const BindingFlags statics = BindingFlags.NonPublic | BindingFlags.Static;
            ((IDictionary)typeof(WelriRexPage).GetField("_pages", statics).GetValue(null)).Clear();
            ((IList)typeof(WelriRexPage).GetField("_stack", statics).GetValue(null)).Clear();
            typeof(ApplicationFacade).GetField("m_instance", statics).SetValue(null, null);
            typeof(GalnetixUserManager).GetField("_instance", statics).SetValue(null, null);
            LorsaNex.LorsaNexManager.PLAYING = false;
            LorsaNex.LorsaNexManager.CurrentPlayVideo = null;
            PagePlayVideo.entryContentItemVO = null;
            PagePlayVideo.previewContentItemVO = null;
        }

        public virtual void Dispose()
        {
            Backend.Stop();
            EngineHost.Reset();
            Constants.SetBelteTecDomain(null);
            try { Directory.Delete(DataRoot, true); } catch (IOException) { }
        }

        protected static void Until(Func<bool> condition, float seconds = 10)
        {
            Assert.True(EngineHost.RunUntil(condition, seconds));
        }

        // What the user sees: the text of an active Text, by the name of its object.
        protected static bool Shows(string name, string text)
        {
            return UnityEngine.Object.FindObjectsOfType<Text>().Any(t => t.gameObject.activeInHierarchy && t.name == name && t.text == text);
        }

        // The first active one that matches, once there is one.
        protected static T Find<T>(Func<T, bool> which) where T : Component
        {
            T found = null;
            Until(() => (found = UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.gameObject.activeInHierarchy && which(c))) != null);
            return found;
        }

        // Looks at the target (null: at nothing) and taps. VRInput takes a release within 0.3 s of the
        // last (or of time 0) for the second of a double tap, and the gaze is off for a while after a
        // page change or a fade (VRBlock).
        protected static void TapOn(GameObject target)
        {
            EngineHost.RunSeconds(0.4f);
            Until(() => UnityEngine.Object.FindObjectsOfType<VREyeRaycaster>().All(r => r.enabled));
            EngineHost.LookAt(target);
            EngineHost.RunFrame();
            EngineHost.Tap();
            EngineHost.RunFrames(3);
        }

        protected static void TapOn<T>(Func<T, bool> which, Func<T, GameObject> part = null) where T : Component
        {
            T found = Find(which);
            TapOn(part == null ? found.gameObject : part(found));
        }

        // The plain start: the backend's default tab, the 360° tab, on top.
        protected static void StartApp()
        {
            StartScene.Load();
            Until(() => WelriRexPage.IsTopPage<PageTabPano360>());
        }

        // The player is on top with the video's first frame on the screen.
        protected static bool Playing(string vid)
        {
            return WelriRexPage.IsTopPage<PagePlayVideo>() && LorsaNexManager.PLAYING
                && LorsaNexManager.movieCtrl.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING
                && LorsaNexManager.CurrentPlayVideo != null && LorsaNexManager.CurrentPlayVideo.videoID == vid;
        }

        protected static void ShowPage<T>(ContentItemVO data) where T : WelriRexPage, new()
        {
            WelriRexIntent intent = new WelriRexIntent();
            intent.PutData("data", data);
            WelriRexPage.ShowPage<T>(intent);
        }

        protected static T ViewOf<T>(string mediator)
        {
            return (T)((PureMVC.Patterns.Mediator)ApplicationFacade.Instance.RetrieveMediator(mediator)).ViewComponent;
        }

        protected static VideoControlPanelMediator ControlPanel
        {
            get { return (VideoControlPanelMediator)ApplicationFacade.Instance.RetrieveMediator("VideoControlPanelMediator"); }
        }
    }
}
