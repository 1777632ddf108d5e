// Stand-in for the engine's player (Unity is the host and isn't rebuilt): it makes the start scene's one
// object with GalnetixStarter, runs frames on the engine stand-in, and reads the user's actions, one a
// line, from the file named on its command line or from standard input:
//   wait <seconds> | look <object path> | tap | swipe left|right|up|down | back | screen | quit
// The start scene also holds the headset's camera rig, which no code of the app makes and the app
// finds with FindObjectOfType: a camera tagged MainCamera with the app's VRInput (taps, swipes, the
// back key from Input), VREyeRaycaster (what Physics.Raycast hits along the gaze), GalnetixReticle and
// GalnetixScreenFadeOut (the camera's fade, whose end opens the next page; the scene gives it no
// light/dark scenery to switch, i.e. empty arrays, as a scene serializes them); and the screens the
// video plays on: the decoder (GalnetixMovieCtrl), GalnetixScreenManager and LorsaNexManager on one
// object, each screen two levels under the group that shows it (tests/PlaybackTests.cs builds the same).
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<VRStandardAssets.Utils.VRInput>();
        camera.AddComponent<VRStandardAssets.Utils.VREyeRaycaster>();
        camera.AddComponent<VRStandardAssets.Utils.GalnetixReticle>();
        GalnetixScreenFadeOut fade = camera.AddComponent<GalnetixScreenFadeOut>();
        fade.scene_Light = new GameObject[0];
        fade.scene_Dark = new GameObject[0];
        LoadScreens();
        new GameObject("Starter").AddComponent<GalnetixStarter>();
        EngineHost.RunSeconds(1f);
        string line;
        while ((line = input.ReadLine()) != null && !EngineHost.QuitRequested)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            string arg = words.Length > 1 ? words[1].Trim() : "";
            Console.WriteLine("> " + line.Trim());
            switch (words[0])
            {
                case "wait": EngineHost.RunSeconds(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); continue;
                case "look": EngineHost.LookAt(arg == "" ? null : Look(arg)); break;
                case "tap": EngineHost.Tap(); break;
                case "swipe": EngineHost.Swipe(arg); break;
                case "back": EngineHost.Back(); break;
                case "screen": PrintScreen(); continue;
                case "quit": return 0;
                default: Console.WriteLine("unknown action: " + words[0]); continue;
            }
            EngineHost.RunSeconds(0.5f);
        }
        if (EngineHost.QuitRequested) Console.WriteLine("the app asked to quit");
        return 0;
    }

    static void LoadScreens()
    {
        GameObject root = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Screens/Screens"));
        GalnetixScreenManager manager = root.GetComponent<GalnetixScreenManager>();
        manager.movieCtrl = root.GetComponent<GalnetixMovieCtrl>();
        foreach (var field in typeof(GalnetixScreenManager).GetFields())
        {
            GameObject[] screens = field.GetValue(manager) as GameObject[];
            if (screens == null) continue;
            Transform mesh = root.transform.Find(field.Name).Find("Mesh");
            foreach (GameObject screen in screens) screen.transform.SetParent(mesh, false);
        }
        root.GetComponent<LorsaNex.LorsaNexManager>();
    }

    // The object at that path; GameObject.Find answers a new blank object for a path no object has.
    static GameObject Look(string path)
    {
        GameObject target = GameObject.Find(path);
        if (target != null && PathOf(target.transform) == path.TrimStart('/')) return target;
        Console.WriteLine("nothing at " + path);
        return null;
    }

    static void PrintScreen()
    {
        foreach (var text in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>()
                     .Where(t => t.gameObject.activeInHierarchy && !string.IsNullOrEmpty(t.text)))
            Console.WriteLine(PathOf(text.transform) + ": " + text.text.Replace("\n", " "));
        var pageType = typeof(WelriRex.WelriRexPage);
        var isTop = pageType.GetMethod("IsTopPage", Type.EmptyTypes);
        var top = pageType.Assembly.GetTypes().Where(t => t.IsSubclassOf(pageType) && !t.IsAbstract)
            .FirstOrDefault(t => (bool)isTop.MakeGenericMethod(t).Invoke(null, null));
        Console.WriteLine("top page: " + (top == null ? "none" : top.Name));
    }

    static string PathOf(Transform t)
    {
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }
}
