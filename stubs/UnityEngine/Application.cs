// Stand-in for the Unity engine's UnityEngine.Application: a Linux player (not the editor) whose
// data folders lie under one root (env UNITY_DATA_ROOT, else a folder in the temp dir). Quit only
// records the request for the host (EngineHost.QuitRequested).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        private const string FirstLevel = "Main";
        private static string s_LoadedLevelName = FirstLevel;

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        internal static string DataRoot
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("UNITY_DATA_ROOT");
                return string.IsNullOrEmpty(root) ? Path.Combine(Path.GetTempPath(), "welrirex-unity") : root;
            }
        }

        private static string Folder(string name)
        {
            string path = Path.Combine(DataRoot, name);
            Directory.CreateDirectory(path);
            return path;
        }

        public static string persistentDataPath
        {
            get { return Folder("persistent"); }
        }

        public static string temporaryCachePath
        {
            get { return Folder("cache"); }
        }

        public static string streamingAssetsPath
        {
            get { return Folder("StreamingAssets"); }
        }

        public static int targetFrameRate { get; set; } = -1;

        public static NetworkReachability internetReachability
        {
            get { return EngineHost.InternetReachability; }
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            EngineHost.QuitRequested = true;
        }

        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL: " + url);
        }

        public static string loadedLevelName
        {
            get { return s_LoadedLevelName; }
        }

        // There are no scene files: loading a level destroys the objects not kept with
        // DontDestroyOnLoad at the end of the frame, and the level starts empty.
        public static void LoadLevel(string name)
        {
            Debug.Log("Application.LoadLevel: " + name);
            s_LoadedLevelName = name;
            foreach (GameObject go in EngineHost.s_Objects.ToArray())
            {
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null && !go.m_DontDestroyOnLoad)
                    Object.Destroy(go);
            }
            Time.LevelLoaded();
        }

        internal static void Reset()
        {
            s_LoadedLevelName = FirstLevel;
            targetFrameRate = -1;
        }
    }
}
