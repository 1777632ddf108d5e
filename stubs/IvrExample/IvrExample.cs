// Example (not part of the app): a program that uses the headset SDK's store client (IVR.ISDK) as a
// store app would: log in, list the apps, check whether one is owned, try to buy it, printing each
// answer; then builds the camera rig (IVRCameraConfig) and runs a few frames of it on the headset's
// native library stand-in (stubs/NortavioNative), printing the eyes' textures and the head's pose.
// It starts the store server stand-in where the SDK's setting points (ISDKServerConfig) and
// runs the engine's frames, since ISDK posts from a scene component (ISDKPoster) with coroutines.
//   dotnet run --project stubs/IvrExample [-- <phone or e-mail> <password>]
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using IVR;
using UnityEngine;

public static class IvrExample
{
    public static int Main(string[] args)
    {
        string user = args.Length > 1 ? args[0] : "10000000001";
        string password = args.Length > 1 ? args[1] : "demo123";

        Store.StoreServer store = new Store.StoreServer();
        store.Start(new Uri(ISDKServerConfig.ServerAddress).Port);
        new GameObject("ISDKPoster").AddComponent<ISDKPoster>();

        Console.WriteLine("log in as " + user + ": " + Answer(ISDK.PostMsgType.PMT_LOGIN, () => ISDK.Instance.DoLogin(user, password)));
        if (!ISDK.Instance.IsLogin())
        {
            store.Stop();
            return 1;
        }
        Console.WriteLine("signed in as " + ISDK.Instance.GetAccountInfo().Name);

        Console.WriteLine("app list: " + Answer(ISDK.PostMsgType.PMT_REFRESH_APP_LIST, () => ISDK.Instance.RefreshAppList()));
        foreach (ISDKAppItem app in ISDK.Instance.GetOnlineAppList())
        {
            Console.WriteLine("  " + app.AppID + " " + app.AppName + ", price " + app.Price + ", owned " + app.Ownship);
        }

        string appID = ISDK.Instance.GetOnlineAppList()[0].AppID;
        Console.WriteLine("is " + appID + " owned: " + Answer(ISDK.PostMsgType.PMT_APP_CHECK, () => ISDK.Instance.CheckAppInfo(appID))
                          + ", owned " + ISDK.Instance.GetOnlineAppList().Find(a => a.AppID == appID).Ownship);
        Console.WriteLine("buy " + appID + ": " + Answer(ISDK.PostMsgType.PMT_BUY_APP, () => ISDK.Instance.BuyApp(appID, "123456")));

        store.Stop();

        // The camera rig, as a headset program builds it: the root with its anchor and two eye cameras.
        IVRStruct.Instance.m_textureConfig = new TexutreConfig { relution = new Vector2(1024, 1024), depth = 24, format = RenderTextureFormat.Default };
        GameObject root = new GameObject("IVRCamera");
        new GameObject("Anchor").transform.SetParent(root.transform, false);
        Camera left = Eye("LeftEye", root.transform), right = Eye("RightEye", root.transform);
        IVRCameraConfig rig = new IVRCameraConfig(root.transform);
        rig.Start();
        for (int frame = 0; frame < 3; frame++)
        {
            EngineHost.RunFrame();
            rig.Update();
        }
        foreach (Camera eye in new[] { left, right })
        {
            Console.WriteLine(eye.name + ": texture " + eye.targetTexture.name + " (" + eye.targetTexture.width + "x" + eye.targetTexture.height
                              + "), at x " + eye.transform.localPosition.x.ToString("F3", CultureInfo.InvariantCulture));
        }
        Console.WriteLine("head rotation " + rig.GetCurrentHeadRotation() + ", reset pose: " + UnityPluginSender.IVR_ResetPose());
        return 0;
    }

    private static Camera Eye(string name, Transform parent)
    {
        GameObject eye = new GameObject(name);
        eye.transform.SetParent(parent, false);
        return eye.AddComponent<Camera>();
    }

    // Makes the call and runs frames until ISDK calls back for that request type; gives the code.
    private static string Answer(ISDK.PostMsgType type, Action call)
    {
        int? code = null;
        ISDKCallback.RespondCallback callback = (t, c) => { if (t == type) code = c; };
        ISDKCallback.RegisterRespondCallback(callback);
        call();
        // ISDK parses replies on a worker thread, so frames run until it answers in real time.
        Stopwatch clock = Stopwatch.StartNew();
        while (code == null && clock.Elapsed < TimeSpan.FromSeconds(20))
        {
            EngineHost.RunFrame();
            Thread.Sleep(1);
        }
        ISDKCallback.UnregisterRespondCallback(callback);
        return code == null ? "no answer" : code == 200 ? "200 (success)" : code + " (refused)";
    }
}
