/*
 * Shows one on-screen toast through static calls that forward to the single scene instance stored
 * in Awake, so Awake must run before any static call. Typed Show records currentType and picks a
 * message and duration. InternalShow opens the PageToast page, and ShowToast sets the text, fades
 * in and schedules an automatic hide. Hiding by type only closes a toast of the matching type.
 * FadeOut deactivates the note only if no other toast type was shown while it faded.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using WelriRex;


public class GalnetixToast : MonoBehaviour
{
    public enum ToastType
    {
        NONE,
        LOADING,
        DATA_FAIL,
        NET_CONNECT_FAIL,
        DATA_EMPTY
    }

    public const string TOAST_LOADING = "载入中...";
    public const string TOAST_EMPTY_DATA = "列表为空";
	public const string TOAST_DATA_FAIL= "数据获取失败，请重试";
    public const string TOAST_NET_CONNECT_FAIL = "网络连接错误，请检查网络设置";
    public const string TOAST_NO_NET_CONNECT = "当前无网络连接";
    public const string TOAST_LOCK_SCREEN_BACK_TIP = "按返回键可以退出锁定视角";
    public const string TOAST_LOCAL_VIDEO_END = "没有更多本地视频啦...";
	public const string TOAST_NOT_PERMISSION_READ_EXTERNAL_STORAGE = "本地播放功能需要获取手机存储权限，请到系统设置中进行修改。";
    public const string TOAST_PLAY_ERROR = "视频播放出错啦";
    public const string WRONG_INPUT = "输入包含非法字符,请重新输入!";

    public const float DUARATION = 2f;
    public Text txtMsg;
    public GameObject noteGo;
    public CanvasGroup canvasGroup;
    private static GalnetixToast _instance = null;

    /// <summary>
    /// Type of the last toast shown. HideByType compares against it, and FadeOut's completion
    /// callback checks it to see whether the type changed during the fade.
    /// </summary>
    private static GalnetixToast.ToastType currentType;

    public static void ShowLoading()
    {
        Show(ToastType.LOADING);
    }

    public static void HideLoading()
    {
        HideByType(ToastType.LOADING);
    }

    public static void ShowDataFail()
    {
        // With no network reachability, the failure is reported as a connection problem instead of
        // a data failure.
        if (Application.internetReachability==NetworkReachability.NotReachable)
        {
            Show(ToastType.NET_CONNECT_FAIL);
        }
        else
        {
            Show(ToastType.DATA_FAIL);
        }
        
    }

    public static void HideDataFail()
    {
        HideByType(ToastType.DATA_FAIL);
    }

	public static void ShowEmptyData()
	{
		Show (ToastType.DATA_EMPTY);
		
	}

    public static void Show(ToastType type)
    {
        currentType = type;
        switch (type)
        {
            case ToastType.LOADING:
                // Loading and failure toasts stay up for 5 seconds; the empty-list toast uses
                // DUARATION, which is 2 seconds.
                InternalShow(TOAST_LOADING, 5);
                break;
            case ToastType.DATA_FAIL:
                InternalShow(TOAST_DATA_FAIL, 5);
                break;
            case ToastType.NET_CONNECT_FAIL:
                InternalShow(TOAST_NET_CONNECT_FAIL, 5);
                break;
            case ToastType.DATA_EMPTY:
                InternalShow(TOAST_EMPTY_DATA, DUARATION);
                break;
            // For NONE nothing is shown, although currentType has already been set to NONE above.
            default:
                break;
        }
    }

    public static void Show(string msg, float duration = DUARATION)
    {
        // Free-text toasts are typed NONE, so HideLoading or HideDataFail leave them up.
        currentType = ToastType.NONE;
        InternalShow(msg, duration);
    }


    private static void InternalShow(string msg, float duration = DUARATION)
    {
        WelriRexPage.ShowPage<PageToast>();
        _instance.ShowToast(msg, duration);
    }

    private static void HideByType(ToastType type)
    {
        // Example: if a DATA_FAIL toast replaced the loading one, HideLoading does nothing and the
        // failure message stays.
        if (currentType == type)
        {
            _instance.HideToast();
        }
    }

    public static void HideAll()
    {
        _instance.HideToast();
    }

    void Awake()
    {
        // Each awakened toast replaces the static instance, and the note stays hidden until the
        // first ShowToast.
        _instance = this;
		noteGo.gameObject.SetActive(false);
    }

    void Start()
    {

    }


    void ShowToast(string msg, float time = DUARATION)
    {
        txtMsg.text = msg;
		noteGo.gameObject.SetActive(true);
        FadeIn();
        // Cancels the previous toast's pending hide so it can't cut this one short. A time of 0
        // keeps the toast up until it is hidden explicitly.
        CancelInvoke("HideToast");
        if (time != 0)
        {
            Invoke("HideToast", time);
        }
    }

    public void HideToast()
    {
        FadeOut();
    }

    void FadeOut()
    {
        // The 0.3-second completion callback clears the text and deactivates the note only while
        // currentType still equals this captured value.
        var lastType = currentType;
        
       var tweener= DOTween.To(() =>
        {
            return canvasGroup.alpha;
        }, val =>
        {
            canvasGroup.alpha = val;
        }, 0, 0.3f);
        tweener.OnComplete(()=>{
            if (lastType == currentType) 
            {
                txtMsg.text = string.Empty;
                noteGo.gameObject.SetActive(false); 
            }
        });
    }

    void FadeIn()
    {
        // Tweens from the group's current alpha, so a toast shown during a fade-out rises from its
        // partial alpha to 1.
        var tweener=DOTween.To(() =>
        {
            return canvasGroup.alpha;
        }, val =>
        {
            canvasGroup.alpha = val;
        }, 1, 0.3f);

    }


    private void Update()
    {

    }
}
