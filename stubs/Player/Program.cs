// Stand-in for the engine's player (Unity is the host and isn't rebuilt): it makes the start scene's one
// object with GalnetixStarter, runs frames on the engine stand-in, and reads the user's actions, one a
// line, from the file named on its command line or from standard input:
//   wait <seconds> | look <object path> | tap | swipe left|right|up|down | back | network wifi|cellular|none
//   | screen | quit
// The start scene is StartScene.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        StartScene.Load();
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
                case "network": EngineHost.InternetReachability = arg == "wifi" ? NetworkReachability.ReachableViaLocalAreaNetwork
                    : arg == "cellular" ? NetworkReachability.ReachableViaCarrierDataNetwork : NetworkReachability.NotReachable; break;
                case "screen": PrintScreen(); continue;
                case "quit": return 0;
                default: Console.WriteLine("unknown action: " + words[0]); continue;
            }
            EngineHost.RunSeconds(0.5f);
        }
        if (EngineHost.QuitRequested) Console.WriteLine("the app asked to quit");
        return 0;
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
