// Stand-in for the engine's start scene (no scene file is written): what the scene holds and no code of
// the app makes, which the app finds with FindObjectOfType. The headset's camera rig, the MelneRo rig
// that the app's code drives (MelneRoPlugin.Instance is the desktop MelneRoPluginWin, as the code picks
// by platform): the object with MelneRoManager, its child Head, under it MainCamera with the eye
// cameras Left Eye and Right Eye under it; MainCamera is the camera tagged
// MainCamera with the app's VRInput (taps, swipes, the back key from Input), VREyeRaycaster (what
// Physics.Raycast hits along the gaze), GalnetixReticle and GalnetixScreenFadeOut (the camera's fade,
// whose end opens the next page; the scene gives it no light/dark scenery to switch, i.e. empty arrays,
// as a scene serializes them); the screens the video plays on: the decoder (GalnetixMovieCtrl),
// GalnetixScreenManager and LorsaNexManager on one object, each screen two levels under the group that
// shows it; the live preview's player (GalnetixMovieCtrl and LivePreviewPlayerManager with its screens);
// the system's status pieces (LoadStatus); and the object with GalnetixStarter, where the program
// starts. The Player and the tests load it.
using UnityEngine;

public static class StartScene
{
    public static GameObject Load()
    {
        GameObject rig = new GameObject("MelneRoCamera");
        GameObject camera = Child("MainCamera", Child("Head", rig));
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        Child("Left Eye", camera).AddComponent<Camera>();
        Child("Right Eye", camera).AddComponent<Camera>();
        rig.AddComponent<MelneRoManager>();
        camera.AddComponent<VRStandardAssets.Utils.VRInput>();
        camera.AddComponent<VRStandardAssets.Utils.VREyeRaycaster>();
        camera.AddComponent<VRStandardAssets.Utils.GalnetixReticle>();
        GalnetixScreenFadeOut fade = camera.AddComponent<GalnetixScreenFadeOut>();
        fade.scene_Light = new GameObject[0];
        fade.scene_Dark = new GameObject[0];
        LoadScreens();
        GameObject preview = (GameObject)Object.Instantiate(Resources.Load("Screens/LivePreviewScreen"));
        preview.GetComponent<GalnetixMovieCtrl>();
        preview.GetComponent<LorsaNex.LivePreviewPlayerManager>();
        LoadStatus();
        GameObject starter = new GameObject("Starter");
        starter.AddComponent<GalnetixStarter>();
        return starter;
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    static void LoadScreens()
    {
        GameObject root = (GameObject)Object.Instantiate(Resources.Load("Screens/Screens"));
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

    // The system's status pieces: ReceiveMessage (the object the Android host sends its system
    // messages to, by name), the top bar (UITopBarControl), the centre prompts (CenterPrompCtrl) and the
    // network and clock display (DisplaySysStatus). Their parts are art this stand-in hasn't: each is a
    // blank object (see EngineBlank), whose script gets the parts its fields and Find name.
    static void LoadStatus()
    {
        new GameObject("ReceiveMessage").AddComponent<ReceiveMessage>();
        Hold<UITopBarControl>();
        Hold<CenterPrompCtrl>();
        Hold<DisplaySysStatus>();
    }

    static void Hold<T>() where T : MonoBehaviour
    {
        GameObject held = (GameObject)Object.Instantiate(Resources.Load(typeof(T).Name));
        held.name = typeof(T).Name;
        held.GetComponent<T>();
    }
}
