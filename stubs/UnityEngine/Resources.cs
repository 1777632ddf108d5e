// Stand-in for the Unity engine's UnityEngine.Resources: loads assets by path from
// Resources: a TextAsset from <path>.json, .txt or .bytes, a texture (or sprite) from
// <path>.png or .jpg. Other assets (prefabs, most images, clips) don't exist here and load as blank
// placeholders: a blank GameObject for a prefab or an untyped load (see EngineBlank; built from
// its description <path>.prefab.json where there is one), a new
// instance of the asked type for the rest. The same path gives the same asset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly string[] TextExtensions = { ".json", ".txt", ".bytes" };
        private static readonly string[] ImageExtensions = { ".png", ".jpg" };
        private static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();
        private static string s_RepoRoot;

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.FullName + "|" + path;
            Object asset;
            if (s_Loaded.TryGetValue(key, out asset) && asset)
                return asset;
            asset = Find(path, systemTypeInstance);
            if (asset != null)
                s_Loaded[key] = asset;
            return asset;
        }

        public static ResourceRequest LoadAsync(string path)
        {
            // The asset is loaded at once, before the request is created. Unity loads it in the
            // background and fills the request when it is done.
            return new ResourceRequest(Load(path));
        }

        private static Object Find(string path, Type type)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                string folder = Path.Combine(RepoRoot, "Resources");
                foreach (string extension in TextExtensions)
                {
                    string file = Path.Combine(folder, path + extension);
                    if (File.Exists(file))
                        return new TextAsset(name, File.ReadAllBytes(file));
                }
                if (type == typeof(TextAsset))
                    return null;
            }
            if (type.IsAssignableFrom(typeof(Texture2D)) || type == typeof(Sprite))
            {
                foreach (string extension in ImageExtensions)
                {
                    string file = Path.Combine(RepoRoot, "Resources", path + extension);
                    if (!File.Exists(file))
                        continue;
                    Texture2D texture = new Texture2D(2, 2);
                    texture.LoadImage(File.ReadAllBytes(file));
                    texture.name = name;
                    if (type != typeof(Sprite))
                        return texture;
                    Sprite sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                    sprite.name = name;
                    return sprite;
                }
            }
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject prefab = EngineBlank.MakePrefab(name, Path.Combine(RepoRoot, "Resources", path + ".prefab.json"));
                return type == typeof(Object) || type == typeof(GameObject) ? (Object)prefab : prefab.GetComponent(type);
            }
            if (type.IsAbstract)
                return null;
            Object placeholder = (Object)Activator.CreateInstance(type, true);
            placeholder.name = name;
            return placeholder;
        }

        // The folder holding WelriRex.sln (env WELRIREX_ROOT if set).
        internal static string RepoRoot
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("WELRIREX_ROOT");
                if (!string.IsNullOrEmpty(root))
                    return root;
                if (s_RepoRoot == null)
                {
                    foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
                    {
                        for (DirectoryInfo dir = new DirectoryInfo(start); dir != null && s_RepoRoot == null; dir = dir.Parent)
                        {
                            if (File.Exists(Path.Combine(dir.FullName, "WelriRex.sln")))
                                s_RepoRoot = dir.FullName;
                        }
                    }
                    if (s_RepoRoot == null)
                        s_RepoRoot = Directory.GetCurrentDirectory();
                }
                return s_RepoRoot;
            }
        }

        internal static void Reset()
        {
            s_Loaded.Clear();
        }
    }
}
