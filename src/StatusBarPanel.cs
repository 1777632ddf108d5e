/*
 * Drives a status bar. About every 21 frames it polls network reachability to show either the 4g
 * or the wifi icon, and it rewrites a 24-hour clock. On Android, a coroutine asks a Java helper
 * class for the battery level and picks one of five sprites. Start finds the child objects by name
 * and hides both network icons, which matches the NotReachable value that lastState starts with.
 * Disabling the object stops the battery coroutine, and enabling it starts a new one.
 */
using System;
using System.Collections;
using UnityEngine;

public class StatusBarPanel : MonoBehaviour
{
    /// <summary>
    /// Sprites for the five 20-point battery bands, lowest first, so Electricity1 covers 0 to 20.
    /// </summary>
    public Sprite Electricity1;
    public Sprite Electricity2;
    public Sprite Electricity3;
    public Sprite Electricity4;
    public Sprite Electricity5;

    private GameObject Image4G;//4g
    private GameObject ImageWifi;//wifi
    private UnityEngine.UI.Image ImageElectricity;

    private string _battery = string.Empty;
    #region 时间
    private UnityEngine.UI.Text txtClock;
    #endregion
    /// <summary>
    /// The reachability state last applied to the icons. Refresh only touches the icons when the
    /// current state differs from it.
    /// </summary>
    private NetworkReachability lastState = NetworkReachability.NotReachable;

    /// <summary>
    /// Frame counter for Update. The first Refresh comes on the 22nd frame, then every 21 frames,
    /// because the reset to 0 is followed by i++.
    /// </summary>
    int i = 0;
    void Start()
    {
        Image4G = transform.Find("4g").gameObject;
        ImageWifi = transform.Find("wifi").gameObject;
        txtClock = transform.Find("clock").gameObject.GetComponent<UnityEngine.UI.Text>();
        ImageElectricity = transform.Find("Electricity").GetComponent<UnityEngine.UI.Image>();

        HideAll();
        
    }
	
  
    /// <summary>
    /// 界面显示
    /// </summary>
    private void OnEnable()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Started by name. The first step runs right here, but the sprite is only set after
            // the 0.1 s wait, and by then Start has found ImageElectricity.
            StartCoroutine("UpdataBattery");//启动协程
        }
    }




    private void ShowImage4G()
    {
        Image4G.SetActive(true);
        ImageWifi.SetActive(false);
    }
    private void ShowImageWifi()
    {
        Image4G.SetActive(false);
        ImageWifi.SetActive(true);
    }
    private void HideAll()
    {
        Image4G.SetActive(false);
        ImageWifi.SetActive(false);
    }
    private void Refresh()
    {
        NetworkReachability state = Application.internetReachability;
        if (state != lastState)
        {
            if (state == NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                ShowImage4G();
            }
            else if (state == NetworkReachability.ReachableViaLocalAreaNetwork)
            {
                ShowImageWifi();
            }
            else
            {
                // Any other state, NotReachable included, hides both icons.
                HideAll();
            }
            lastState = state;
        }

        //更新时间
        string timeNow = DateTime.Now.ToString("HH:mm", System.Globalization.DateTimeFormatInfo.InvariantInfo);
        // The clock is rewritten on every Refresh, even when the network state has not changed.
        // HH:mm with the invariant culture gives 24-hour text such as 21:07 on any device locale.
        txtClock.text = timeNow;
    }
    void Update()
    {
        if (i > 20)
        {
            Refresh();
            i = 0;
        }
        i++;
    }
    public void ShowView()
    {
        gameObject.SetActive(true);
    }
    public void HideView()
    {
     
        gameObject.SetActive(false);
    }

    IEnumerator UpdataBattery()
    {
        while (true)
        {
            // The helper is prepared first, and the level is read 0.1 s later.
            BeforeGetBatteryLevel();   //调用Java  一定要调用
            yield return new WaitForSeconds(0.1f);
            // GetBatteryLevel returns -1 when a Java call throws, so parsing the text back always
            // gives a whole number.
            _battery = GetBatteryLevel().ToString();
            int battery = int.Parse(_battery);
            // Example: 45 is above 40 and at most 60, so Electricity3 is shown. Values such as -1
            // or anything above 100 match no band, and the previous sprite stays.
            if (0 <= battery && battery <= 20)
            {
                ImageElectricity.sprite = Electricity1;
            }
            else if (battery > 20 && battery <= 40)
            {
                ImageElectricity.sprite = Electricity2;
            }
            else if (battery > 40 && battery <= 60)
            {
                ImageElectricity.sprite = Electricity3;
            }
            else if (battery > 60 && battery <= 80)
            {
                ImageElectricity.sprite = Electricity4;
            }
            else if (battery > 80 && battery <= 100)
            {
                ImageElectricity.sprite = Electricity5;
            }
            print("battery::::" + _battery);
            // The next reading comes 300 s later, or sooner if the object is disabled and enabled
            // again, because that restarts the coroutine.
            yield return new WaitForSeconds(300f);//300秒更新一次
        }

    }


    /// <summary>
    ///获取电量之前必须调用此方法
    /// </summary>
    private void BeforeGetBatteryLevel()
    {
        // The current Unity activity is passed to a static method of the helper class. Any
        // exception is only logged.
        try
        {
            AndroidJavaClass aj = new AndroidJavaClass("com.galnetix.vr.commonutils.CommonUtils");
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            aj.CallStatic("prepareToGetBatteryLevel", jo);
        }
        catch (Exception ex)
        {
            Debug.Log("Failed to execute BeforeGetBatteryLevel " + ex.Message);
        }
    }

    /// <summary>
    /// 获得电量
    /// </summary>
    /// <returns></returns>
    private int GetBatteryLevel()
    {
        try
        {
            AndroidJavaClass aj = new AndroidJavaClass("com.galnetix.vr.commonutils.CommonUtils");
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            return aj.CallStatic<int>("getBatteryLevel", jo);
        }
        catch (Exception e)
        {
            Debug.Log("Failed to read battery power; " + e.Message);
        }
        // Reached only after an exception, so -1 marks a failed read.
        return -1;
    }
}
