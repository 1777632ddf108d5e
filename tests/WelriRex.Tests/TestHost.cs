using System;
using System.Collections;
using System.IO;
using System.Reflection;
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
            UnityEngine.EngineHost.Reset();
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
            UnityEngine.EngineHost.Reset();
            Constants.SetBelteTecDomain(null);
            try { Directory.Delete(DataRoot, true); } catch (IOException) { }
        }
    }
}
