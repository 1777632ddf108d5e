/*
 * Picks which set of screen objects a video is projected onto and hands that set to the movie
 * controller. It then adjusts the chosen set's size, eye mode, fade and visibility. SelectScreen
 * turns a content item's panorama, 3D and rotate values into a ScreenType. SetScreen then stores
 * the matching ScreensMap array in movieCtrl.m_TargetMaterial, which is also what CurrentScreens
 * reads, so the controller's targets and CurrentScreenType change together. Awake must run before
 * any selection, because it sets the static instance and builds ScreensMap. Show and hide act on
 * the grandparent of the first screen in the set, so each set is expected to be non-empty and
 * nested two levels below its root.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using LorsaNex;
using WelriRex;

public class GalnetixScreenManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake with no check for an earlier instance, so the last component to awaken becomes
    /// Instance; it is null until then.
    /// </summary>
    protected static GalnetixScreenManager _instance = null;

    /// <summary>
    /// Its m_TargetMaterial array is the live list of screens: SetScreen writes it, and
    /// CurrentScreens, ShowScreen, HideScreen and AdjustScreenSize read it back.
    /// </summary>
    public GalnetixMovieCtrl movieCtrl;

    /// <summary>
    /// Each inspector array below is registered in ScreensMap under the ScreenType of the same
    /// shape. The eye-mode methods act on a 3D set only when it holds exactly two objects.
    /// </summary>
    public GameObject[] ScreenPlane;
    public GameObject[] ScreenPlane3DLR;
    public GameObject[] ScreenPlane3DUD;
    public GameObject[] ScreenPlane219;
    public GameObject[] ScreenPlane2193DLR;
    public GameObject[] ScreenPlane2193DUD;

    public GameObject[] ScreenSphere;
    public GameObject[] ScreenSphere3DLR;
    public GameObject[] ScreenSphere3DUD;

    public GameObject[] ScreenCube;
    public GameObject[] ScreenPyramid;
    public GameObject[] ScreenPyramid3DUD;

    public GameObject[] Screen180;
    public GameObject[] Screen1803DLR;

    public GameObject[] ScreenCube3DUD;
    public GameObject[] ScreenCubeDynamic3DUD;
    public GameObject[] ScreenCubeDynamic;

    public GameObject[] ScreenLiveTrailer2D;

    /// <summary>
    /// None is the default of CurrentScreenType before any selection and has no ScreensMap entry,
    /// so code that indexes the map with it throws.
    /// </summary>
    enum ScreenType
    {
        None,
        Plane,
        Plane3DLR,
        Plane3DUD,
        Plane219,
        Plane2193DLR,
        Plane2193DUD,

        Sphere,
        Sphere3DLR,
        Sphere3DUD,

        Cube,
        Pyramid,
        Pyramid3DUD,

        Screen180,
        Screen1803DLR,
        CubeDynamic3DUD,
        Cube3DUD,
        CubeDynamic,

        // 2D 直播预告片
        LiveTrailer2D,

    }

    /// <summary>
    /// Starts as None and is changed only through SetScreen.
    /// </summary>
    ScreenType CurrentScreenType;

    /// <summary>
    /// Filled in Awake with every ScreenType except None.
    /// </summary>
    Dictionary<ScreenType, GameObject[]> ScreensMap;

    public static GalnetixScreenManager Instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// Reads the controller's list rather than a local copy, so anything else that assigns
    /// m_TargetMaterial also changes what this manager hides, shows and blackens.
    /// </summary>
    public GameObject[] CurrentScreens
    {
        get
        {
            return movieCtrl.m_TargetMaterial;
        }
    }

    private void Awake()
    {
        _instance = this;
        ScreensMap = new Dictionary<ScreenType, GameObject[]>()
        {
            { ScreenType.Plane, ScreenPlane},
            { ScreenType.Plane3DLR, ScreenPlane3DLR},
            { ScreenType.Plane3DUD, ScreenPlane3DUD},
            { ScreenType.Plane219, ScreenPlane219},
            { ScreenType.Plane2193DLR, ScreenPlane2193DLR},
            { ScreenType.Plane2193DUD, ScreenPlane2193DUD},
            { ScreenType.Sphere, ScreenSphere},
            { ScreenType.Sphere3DLR, ScreenSphere3DLR},
            { ScreenType.Sphere3DUD, ScreenSphere3DUD},
            { ScreenType.Cube, ScreenCube},
            { ScreenType.Pyramid, ScreenPyramid},
            { ScreenType.Pyramid3DUD, ScreenPyramid3DUD},
            { ScreenType.Screen180, Screen180},
            { ScreenType.Screen1803DLR, Screen1803DLR},
            { ScreenType.Cube3DUD, ScreenCube3DUD},
            { ScreenType.CubeDynamic3DUD , ScreenCubeDynamic3DUD},
            { ScreenType.CubeDynamic, ScreenCubeDynamic},
            { ScreenType.LiveTrailer2D, ScreenLiveTrailer2D}
        };
    }

    /// <summary>
    /// True after LockCurrentScreen found a RotateWithCamera. SelectScreen reads it to skip
    /// switching to the movie scene.
    /// </summary>
    private bool _lockView = false;
    public bool lockView
    {
        get
        {
            return _lockView;
        }
    }

    /// <summary>
    /// Only the six plane types can be locked. The RotateWithCamera is looked up on the grandparent
    /// of the first current screen, and the flag is set only when that component exists. Other
    /// types leave lockView unchanged.
    /// </summary>
    public void LockCurrentScreen()
    {
        switch (CurrentScreenType)
        {
            case ScreenType.Plane:
            case ScreenType.Plane3DLR:
            case ScreenType.Plane3DUD:
            case ScreenType.Plane219:
            case ScreenType.Plane2193DLR:
            case ScreenType.Plane2193DUD:
                RotateWithCamera rotateCom = CurrentScreens[0].transform.parent.parent.GetComponent<RotateWithCamera>();
                if (rotateCom != null)
                {
                    _lockView = true;
                    rotateCom.StartRotationWithCamera();
                }
                else
                {
                    Debug.LogError("rotateCom == null");
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Mirrors LockCurrentScreen for plane types only, so if the type changed to a non-plane one
    /// since locking, lockView stays true.
    /// </summary>
    public void UnlockCurrentScreen()
    {
        switch (CurrentScreenType)
        {
            case ScreenType.Plane:
            case ScreenType.Plane3DLR:
            case ScreenType.Plane3DUD:
            case ScreenType.Plane219:
            case ScreenType.Plane2193DLR:
            case ScreenType.Plane2193DUD:
                RotateWithCamera rotateCom = CurrentScreens[0].transform.parent.parent.GetComponent<RotateWithCamera>();
                if (rotateCom != null)
                {
                    _lockView = false;
                    rotateCom.ResetRotation();
                }
                else
                {
                    Debug.LogError("rotateCom == null");
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Only Screen1803DLR responds. The offset replaces the first screen's local position instead
    /// of being added to it.
    /// </summary>
    public void ModifyScreenOffset(Vector3 offset)
    {
        if (CurrentScreenType == ScreenType.Screen1803DLR)
        {
            CurrentScreens[0].transform.localPosition = offset;
        }
    }

    /// <summary>
    /// 这个方法里，player不要切换源。只需要传入ContentItemVO数据类就可以了
    /// </summary>
    /// <param name="video">视频数据类</param>
    public void SelectScreen(ContentItemVO video, bool isFreeScreenSize = false)
    {
        // Precedence: rotateType 2 wins first (180 screens), then isParanoma 2, 4 and 5, then
        // isParanoma 1 or a live item with rotateType 1 (spheres), and everything else gets
        // planes. Within a branch, threeD 3 picks the LR variant and 2 the UD variant. Cube,
        // CubeDynamic and Pyramid have no LR variant, so threeD 3 falls back to their 2D set.
        // Example: isParanoma 1, threeD 2, rotateType 0 gives Sphere3DUD.
        int isParanoma = video.isParanoma;
        int threeD = video.threeD;
        int rotateType = video.rotateType;
        bool isLive = video.isLive;

        // Hides the previous set's root before switching, so the old surface does not remain
        // visible beside the new one.
        if (CurrentScreens != null && CurrentScreens.Length > 0)
        {
            CurrentScreens[0].transform.parent.parent.gameObject.SetActive(false);
        }
        if (rotateType == 2)
        {
            if (threeD == 3)
            {
                SetScreen(ScreenType.Screen1803DLR);
            }
            else
            {
                SetScreen(ScreenType.Screen180);
            }

            // Every 180 screen starts fully transparent, and OnVideoStart later fades _alpha to 1.
            // Accessing .material gives each renderer its own material instance, so other users of
            // the shared material are unaffected.
            foreach(GameObject go in ScreensMap[CurrentScreenType])
            {
                Material mat = go.GetComponent<Renderer>().material;
                mat.SetFloat("_alpha", 0f);
            }
        }
        else if (isParanoma == 2)
        {
            if (threeD == 2)
            {
                SetScreen(ScreenType.Cube3DUD);
            }
            else
            {
                SetScreen(ScreenType.Cube);
            }
        }
        else if (isParanoma == 4)
        {
            if (threeD == 2)
            {
                SetScreen(ScreenType.CubeDynamic3DUD);
            }
            else
            {
                SetScreen(ScreenType.CubeDynamic);
            }
        }
        else if (isParanoma == 5)
        {
            if (threeD == 2)
            {
                SetScreen(ScreenType.Pyramid3DUD);
            }
            else
            {
                SetScreen(ScreenType.Pyramid);
            }
        }
        else if (isParanoma == 1 || (isLive && rotateType == 1))
        {
            if (threeD == 3)
            {
                SetScreen(ScreenType.Sphere3DLR);
            }
            else if (threeD == 2)
            {
                SetScreen(ScreenType.Sphere3DUD);
            }
            else
            {
                SetScreen(ScreenType.Sphere);
            }
            //直播切换是否可能会有问题需要复位
            foreach (GameObject go in ScreensMap[CurrentScreenType])
            {
                Material mat = go.GetComponent<Renderer>().material;
                mat.SetFloat("_Lerp", 0f);
            }
        }
        else
        {
            if (threeD == 3)
            {
                // With isFreeScreenSize, the resizable 219 variant is chosen and scaled to the
                // item's width and height. Without it, the fixed plane keeps its current scale.
                if(isFreeScreenSize)
                {
                    SetScreen(ScreenType.Plane2193DLR);
                    AdjustScreenSize(video.data.width, video.data.height);
                }
                else
                {
                    SetScreen(ScreenType.Plane3DLR);
                }
            }
            else if (threeD == 2)
            {
                if (isFreeScreenSize)
                {
                    SetScreen(ScreenType.Plane2193DUD);
                    AdjustScreenSize(video.data.width, video.data.height);
                }
                else
                {
                    SetScreen(ScreenType.Plane3DUD);
                }
            }
            else
            {
                if(isFreeScreenSize)
                {
                    SetScreen(ScreenType.Plane219);
                    AdjustScreenSize(video.data.width, video.data.height);
                }
                else
                {
                    SetScreen(ScreenType.Plane);
                }
            }
        }

        // isParanoma 3 loads the movie scene unless the view is locked, in which case the scene is
        // left as it is. Every other value loads the 360 scene.
        if (isParanoma == 3)
        {
            if(!lockView)
                SingletonMono<GalnetixSceneManager>.Instance.ShowMovieScene();
        }
        else
        {
            SingletonMono<GalnetixSceneManager>.Instance.ShowVideo360Scene();
        }

        //部分Screen不需要Reset UV，因为他们是球体，UV是0到1，不需要修改
        if (ScreensNeedReset.Contains(CurrentScreenType))
        {
            CurrentScreens[0].transform.parent.parent.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Always uses LiveTrailer2D, whatever the item's 3D or panorama values. Unlike SelectScreen,
    /// it ignores lockView for the scene switch and leaves the new set hidden until ShowScreen.
    /// </summary>
    public void SelectLivePreviewTrailerScreen(ContentItemVO video, bool isFreeScreenSize = false)
    {
        if (CurrentScreens != null && CurrentScreens.Length > 0)
        {
            CurrentScreens[0].transform.parent.parent.gameObject.SetActive(false);
        }

        SetScreen(ScreenType.LiveTrailer2D);

        int isParanoma = video.isParanoma;
        if (isParanoma == 3)
        {
            SingletonMono<GalnetixSceneManager>.Instance.ShowMovieScene();
        }
        else
        {
            SingletonMono<GalnetixSceneManager>.Instance.ShowVideo360Scene();
        }
    }

    /// <summary>
    /// 这个方法里，设置目标显示对象
    /// </summary>
    private void SetScreen(ScreenType type)
    {
        // Both fields change together. A type without a map entry, such as None, throws
        // KeyNotFoundException here before either field is written.
        movieCtrl.m_TargetMaterial = ScreensMap[type];
        CurrentScreenType = type;
    }

    private void AdjustScreenSize(int width, int height)
    {
        // Only the resizable plane types are scaled, and each screen keeps its z scale.
        if (CurrentScreenType == ScreenType.Plane219 || CurrentScreenType == ScreenType.Plane2193DLR || CurrentScreenType == ScreenType.Plane2193DUD)
        {
            float scaleX, scaleY;
            // The threshold equals 9.7 / 5.44, so both branches give the same size at the
            // boundary. Wider video fixes the width at 9.7, and narrower video fixes the height at
            // 5.44. Example: 1920x800 has ratio 2.4, giving 9.7 x 4.04. Example: 1440x1080 has
            // ratio 1.33, giving 7.25 x 5.44.
            if ((float)width / height > 1.783088235f)
            {
                scaleX = 9.7f;
                scaleY = height * 9.7f / width;
            }
            else
            {
                scaleX = width * 5.44f / height;
                scaleY = 5.44f;
            }
            foreach (GameObject screen in movieCtrl.m_TargetMaterial)
            {
                screen.transform.localScale = new Vector3(scaleX, scaleY, screen.transform.localScale.z);
            }
        }
    }

    /// <summary>
    /// These types get GalnetixScreen.ResetUV on video ready and are re-shown at the end of
    /// SelectScreen.
    /// </summary>
    private List<ScreenType> ScreensNeedReset = new List<ScreenType>
    {
        ScreenType.Pyramid, ScreenType.Pyramid3DUD, ScreenType.Cube, ScreenType.Cube3DUD, ScreenType.CubeDynamic3DUD , ScreenType.CubeDynamic
    };

    //重置屏幕中的UV参数
    public void ResetUVOnVideoReady(int width, int height)
    {
        // A zero dimension means no frame size is known yet, so the method returns without
        // touching any UVs.
        if (width == 0 || height == 0)
        {
            return;
        }
        if (ScreensNeedReset.Contains(CurrentScreenType))
        {
            foreach (GameObject go in ScreensMap[CurrentScreenType])
            {
                // Screens without a GalnetixScreen component are skipped.
                GalnetixScreen galnetixScreen = go.GetComponent<GalnetixScreen>();
                if (galnetixScreen != null)
                {
                    galnetixScreen.ResetUV(width, height);
                }
            }
        }
    }

    /// <summary>
    /// Covers every LR and UD type. The eye-mode methods below do nothing for types not listed
    /// here.
    /// </summary>
    private bool Is3DScreen()
    {
        switch (CurrentScreenType)
        {
            case ScreenType.Plane3DLR:
            case ScreenType.Plane3DUD:
            case ScreenType.Plane2193DLR:
            case ScreenType.Plane2193DUD:
            case ScreenType.Sphere3DLR:
            case ScreenType.Sphere3DUD:
            case ScreenType.Pyramid3DUD:
            case ScreenType.Screen1803DLR:
            case ScreenType.CubeDynamic3DUD:
            case ScreenType.Cube3DUD:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// The first screen gets true and the second false, and only when the set holds exactly two
    /// objects.
    /// </summary>
    public void SetSingleEyeMode()
    {
        if (Is3DScreen())
        {
            GameObject[] screens = ScreensMap[CurrentScreenType];
            if (screens.Length == 2)
            {
                screens[0].GetComponent<GalnetixScreen>().SetSingleEyeMode(true);
                screens[1].GetComponent<GalnetixScreen>().SetSingleEyeMode(false);
            }
        }
    }

    /// <summary>
    /// Same layout as SetSingleEyeMode: the first screen gets true, the second false, and it
    /// applies only to two-object 3D sets.
    /// </summary>
    public void SetMultiEyeMode()
    {
        if (Is3DScreen())
        {
            GameObject[] screens = ScreensMap[CurrentScreenType];
            if (screens.Length == 2)
            {
                screens[0].GetComponent<GalnetixScreen>().SetMultiEyeMode(true);
                screens[1].GetComponent<GalnetixScreen>().SetMultiEyeMode(false);
            }
        }
    }

    /// <summary>
    /// Tweens _alpha to 1 over 0.3 seconds from its current value, completing the fade-in prepared
    /// by SelectScreen's reset to 0.
    /// </summary>
    public void OnVideoStart()
    {
        if (CurrentScreenType == ScreenType.Screen180 || CurrentScreenType == ScreenType.Screen1803DLR)
        {
            foreach (GameObject go in ScreensMap[CurrentScreenType])
            {
                Material mat = go.GetComponent<Renderer>().material;
                mat.DOFloat(1f, "_alpha", 0.3f);
            }
        }
    }

    /// <summary>
    /// Puts the built-in black texture into both the main texture and _MainTexUV of every current
    /// screen, so neither shader input keeps the last frame.
    /// </summary>
    public void ChangeCurrentScreenToBlack()
    {
        if (CurrentScreens != null)
        {
            foreach (GameObject go in CurrentScreens)
            {
                go.GetComponent<MeshRenderer>().material.mainTexture = Texture2D.blackTexture;
                go.GetComponent<MeshRenderer>().material.SetTexture("_MainTexUV", Texture2D.blackTexture);
            }
        }
    }

    /// <summary>
    /// 这个方法里，显示界面
    /// </summary>
    public void ShowScreen()
    {
        // Activates the same grandparent that SelectScreen and HideScreen deactivate. With no
        // current screens it only logs.
        if (CurrentScreens != null && CurrentScreens.Length > 0)
        {
            CurrentScreens[0].transform.parent.parent.gameObject.SetActive(true);
        }
        else
        {
            Debug.Log("CurrentScreens == null || CurrentScreens.Length <= 0 invalid");
        }
    }

    //当视频结束的时候，就会投射区会黑屏。当用户先暂停播放，拖动进度条的时候，会显示上一次视频的画面
    //所以进入每次拖拽的时候，要先把投射屏关闭，完成拖拽之后再重新开启，防止屏幕上看见上一次播放视频的画面。
    public void HideScreen()
    {
        // Deactivates the root so stale frames stay hidden. The caller must pair this with
        // ShowScreen afterwards.
        if (CurrentScreens != null && CurrentScreens.Length > 0)
        {
            CurrentScreens[0].transform.parent.parent.gameObject.SetActive(false);
        }
        else
        {
            Debug.Log("CurrentScreens == null || CurrentScreens.Length <= 0 invalid");
        }
    }
}
