// Stand-in for the engine's player and its Android host (Unity is the host and isn't rebuilt): it makes
// the start scene (StartScene) with the launch intent's extras given as name=value after the actions
// file ("-" for standard input), e.g. `Player actions.txt objId=v1001 objType=1 boxId=101 boxType=4`,
// runs frames on the engine stand-in, and reads the user's actions, one a line, from that file or
// from standard input:
//   wait <seconds> [real] (real: frames at the wall clock's pace) | look <object path>[#n] (the n-th
//   object with that path, from 1, in hierarchy order) | tap | swipe left|right|up|down | back | key <KeyCode> (down for one frame)
//   | network wifi|cellular|none (also sends the host's NetworkChanged)
//   | message <Name> [value] (a system message the host sends to ReceiveMessage, e.g. BatteryChanged 45|0)
//   | screen (the texts shown, and each shown picture made from data, written to a PNG file) | quit
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        TextReader input = args.Length > 0 && args[0] != "-" ? new StreamReader(args[0]) : Console.In;
        Android.Intent intent = new Android.Intent();
        foreach (string extra in args.Skip(1))
        {
            int eq = extra.IndexOf('=');
            if (eq < 1) { Console.WriteLine("an extra is name=value: " + extra); return 2; }
            intent.putExtra(extra.Substring(0, eq), extra.Substring(eq + 1));
        }
        Android.UnityPlayer.currentActivity.setIntent(intent);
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
                case "wait":
                    float seconds = float.Parse(arg.Split(' ')[0], System.Globalization.CultureInfo.InvariantCulture);
                    if (!arg.EndsWith(" real")) { EngineHost.RunSeconds(seconds); continue; }
                    // Frames at the pace of the wall clock, for what the app or the backend times by it.
                    for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; System.Threading.Thread.Sleep(33)) EngineHost.RunFrame();
                    continue;
                case "look": EngineHost.LookAt(arg == "" ? null : Look(arg)); break;
                case "tap": EngineHost.Tap(); break;
                case "swipe": EngineHost.Swipe(arg); break;
                case "back": EngineHost.Back(); break;
                case "key":
                    KeyCode key;
                    if (!Enum.TryParse(arg, true, out key)) { Console.WriteLine("unknown key: " + arg); continue; }
                    EngineHost.Key(key); break;
                case "network": EngineHost.InternetReachability = arg == "wifi" ? NetworkReachability.ReachableViaLocalAreaNetwork
                    : arg == "cellular" ? NetworkReachability.ReachableViaCarrierDataNetwork : NetworkReachability.NotReachable;
                    Message("NetworkChanged " + (arg == "wifi" ? "WIFI" : arg == "cellular" ? "4G" : "")); break;
                case "message": Message(arg); break;
                case "screen": PrintScreen(); continue;
                case "quit": return 0;
                default: Console.WriteLine("unknown action: " + words[0]); continue;
            }
            EngineHost.RunSeconds(0.5f);
        }
        if (EngineHost.QuitRequested) Console.WriteLine("the app asked to quit");
        return 0;
    }

    // The n-th active object at that path (path#n, from 1; the first without #n), in hierarchy order.
    static GameObject Look(string path)
    {
        int hash = path.LastIndexOf('#'), n;
        if (hash < 0 || !int.TryParse(path.Substring(hash + 1), out n)) { n = 1; hash = path.Length; }
        string want = path.Substring(0, hash).TrimStart('/');
        Transform target = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).SelectMany(InOrder)
            .Where(t => t.gameObject.activeInHierarchy && PathOf(t) == want).Skip(n - 1).FirstOrDefault();
        if (target != null) return target.gameObject;
        Console.WriteLine("nothing at " + path);
        return null;
    }

    static IEnumerable<Transform> InOrder(Transform t)
    {
        return new[] { t }.Concat(Enumerable.Range(0, t.childCount).SelectMany(i => InOrder(t.GetChild(i))));
    }

    // The Android host's system message to the scene's ReceiveMessage object: "<Name> [value]".
    static void Message(string arg)
    {
        string[] words = arg.Split(new[] { ' ' }, 2);
        if (!EngineHost.SendMessage("ReceiveMessage", words[0], words.Length > 1 ? words[1].Trim() : ""))
            Console.WriteLine("no ReceiveMessage in the scene");
    }

    // The pictures made from data that screen has written, and their files.
    static readonly Dictionary<Texture2D, string> s_Written = new Dictionary<Texture2D, string>();

    static void PrintScreen()
    {
        foreach (var text in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>()
                     .Where(t => t.gameObject.activeInHierarchy && !string.IsNullOrEmpty(t.text)))
            Console.WriteLine(PathOf(text.transform) + ": " + text.text.Replace("\n", " "));
        foreach (var image in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.RawImage>().Where(i => i.gameObject.activeInHierarchy))
        {
            Texture2D picture = image.texture as Texture2D;
            byte[] png = picture != null && string.IsNullOrEmpty(picture.name) ? picture.EncodeToPNG() : null;
            if (png == null) continue;
            string file;
            if (!s_Written.TryGetValue(picture, out file))
            {
                file = Path.Combine(Application.persistentDataPath, "screen", s_Written.Count + ".png");
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllBytes(file, png);
                s_Written[picture] = file;
            }
            Console.WriteLine(PathOf(image.transform) + ": picture " + file);
        }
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
