/*
 * Receives device notifications as string messages on named methods and republishes them through
 * static events that UI components subscribe to. Each handler invokes its event only if someone
 * has subscribed. Values pass through unchanged, except USB actions, volume (parsed to int) and
 * high temperature (value dropped). A test region drives volume, brightness, package, install,
 * network, recenter and head-tracking calls, writing results into child Text labels of buttons
 * found by name.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ReceiveMessage : MonoBehaviour
{
    /// <summary>
    /// Set by Awake to the latest instance.
    /// </summary>
    public static ReceiveMessage _mInstance;

    public static Action OnUSBDeviceTurnOn;
    public static Action OnUSBDeviceTurnOff;
    public static Action<int> OnVolumeChange;

    public static Action<string> OnNetWorkChange;

    public static Action<string> OnBatteryChange;

    public static Action<string> OnWifiStrongChange;

    public static Action<string> OnBlueToothSwitch;

    public static Action<string> OnPhoneCall;

    public static Action OnHighTemprature;

    public static Action<string> OnSignStrengthChange;

    public static ReceiveMessage mInstance
    {
        get
        {
            return _mInstance;
        }
        private set
        {
            _mInstance = value;
        }
    }

    void Awake()
    {
        // Sets the object's name so messages addressed to "ReceiveMessage" by name reach this
        // component.
        this.name = "ReceiveMessage";
        mInstance = this;
    }

    public void USBDeviceActionChange(string value)
    {
        //判断当前是qualcomm设备还是baidu设备，如果是qualcomm则此方法无效
        if (MelneRoPlugin.IsQualcommOn()) return;

        // The action is the last '.'-separated segment, so a value ending in
        // ".USB_DEVICE_ATTACHED" raises OnUSBDeviceTurnOn; any other ending raises nothing.
        string[] vec = value.Split(new char[] { '.' });
        string act = vec[vec.Length - 1];
        if (act.Equals("USB_DEVICE_ATTACHED"))
        {
            if (OnUSBDeviceTurnOn != null)
            {
                OnUSBDeviceTurnOn();
            }
        }
        else if(act.Equals("USB_DEVICE_DETACHED"))
        {
            if (OnUSBDeviceTurnOff != null)
            {
                OnUSBDeviceTurnOff();
            }
        }
    }

    public void VolumeChange(string value)
    {
        if (OnVolumeChange != null)
        {
            // The value must be an integer string, or int.Parse throws.
            OnVolumeChange(int.Parse(value));
        }
    }

    public void BatteryChanged(string value)
    {
        Debug.Log("Get BatteryChanged " + value);
        if (OnBatteryChange != null)
        {
            // Forwarded as is; the subscribers shown read its first '|' field as a whole
            // percentage.
            OnBatteryChange(value);
        }
    }

    public void NetworkChanged(string value)
    {
        Debug.Log("NetWorkChanged: " + value);
        if (OnNetWorkChange != null)
        {
            OnNetWorkChange(value);
        }
    }

    public void WifiChanged(string value)
    {
        if (OnWifiStrongChange != null)
        {
            OnWifiStrongChange(value);
        }
    }

    public void BluetoothStateChanged(string value)
    {
        Debug.Log("BluetoothStateChanged:" + value);
        if (OnBlueToothSwitch != null)
        {
            Debug.Log("BluetoothChange not null");
            OnBlueToothSwitch(value);
        }
    }

    public void CallIncome(string value)
    {
        Debug.Log("CallIncome" + value);
        if (OnPhoneCall != null)
        {
            OnPhoneCall(value);
        }
    }

    public void HighTemp(string value)
    {
        // The payload is ignored; only the event fires.
        if (OnHighTemprature != null)
        {
            OnHighTemprature();
        }
    }

    public void SignalStrength(string value)
    {
        Debug.Log("signalStrength =" + value);
        if (OnSignStrengthChange != null)
        {
            OnSignStrengthChange(value);
        }
    }

    #region 测试接口

    public void click1()
    {
        // Shows current and maximum volume on the first child Text of the object named "Button".
        GameObject go = GameObject.Find("Button");
        go.transform.GetChild(0).GetComponent<Text>().text = "cur=" + MelneRoPlugin.Instance.GetCurrentVolume() + " max=" + MelneRoPlugin.Instance.GetMaxVolume();
    }

    public void click2()
    {
        int cur = MelneRoPlugin.Instance.GetCurrentVolume();
        int max = MelneRoPlugin.Instance.GetMaxVolume();
        // Raises volume by one step, never past the maximum; the label shows the value from before
        // the change, then click1 refreshes the readout.
        int c = cur + 1;
        if (c <= max)
        {
            MelneRoPlugin.Instance.SetCurrentVolume(c);
            GameObject go = GameObject.Find("Button1");
            go.transform.GetChild(0).GetComponent<Text>().text = cur + "";
            click1();
        }
    }

    public void click3()
    {
        int cur = MelneRoPlugin.Instance.GetCurrentVolume();
        int max = MelneRoPlugin.Instance.GetMaxVolume();
        // Lowers volume by one step, never below 0; max is read but not used.
        int c = cur - 1;
        if (c >= 0)
        {
            MelneRoPlugin.Instance.SetCurrentVolume(c);
            GameObject go = GameObject.Find("Button2");
            go.transform.GetChild(0).GetComponent<Text>().text = cur + "";
            click1();
        }
    }

    public void click4()
    {
        MelneRoPlugin.Instance.StartApp("com.melnero.vrstore");
    }

    /// <summary>
    /// 获取屏幕亮度
    /// </summary>
    public void click5()
    {
        GameObject go = GameObject.Find("Button4");
        go.transform.GetChild(0).GetComponent<Text>().text = MelneRoPlugin.Instance.GetScreenBrightness() + "";
    }

    /// <summary>
    /// 设置亮度 +10
    /// </summary>
    public void click6()
    {
        int cur = MelneRoPlugin.Instance.GetScreenBrightness();
        // Brightness moves in steps of 10, clamped to 0 to 255; e.g. 250 becomes 255 rather than
        // 260.
        cur += 10;
        if (cur > 255)
        {
            cur = 255;
        }
        MelneRoPlugin.Instance.SetScreenBrightness(cur);
        click5();
    }

    /// <summary>
    /// 设置亮度 -10
    /// </summary>
    public void click7()
    {
        int cur = MelneRoPlugin.Instance.GetScreenBrightness();
        // E.g. 5 becomes 0 rather than -5.
        cur -= 10;
        if (cur < 0)
        {
            cur = 0;
        }
        MelneRoPlugin.Instance.SetScreenBrightness(cur);
        click5();
    }

    public void click8()
    {
        // Reloads the active scene by name.
        Application.LoadLevel(Application.loadedLevelName);
    }

    public void click9()
    {
        GameObject go = GameObject.Find("Button7");
        go.transform.GetChild(0).GetComponent<Text>().text = MelneRoPlugin.Instance.GetPackageName() + "";
    }

    public void isStalled()
    {
        GameObject go = GameObject.Find("Button9");
        go.transform.GetChild(0).GetComponent<Text>().text = MelneRoPlugin.Instance.PackageIsInstalled("com.melnero.vrstore") + "";
    }

    public void tostalle()
    {
        string apkStr = Application.persistentDataPath;
        // Keeps the part of persistentDataPath before the first "Android" and appends a fixed apk
        // file name; e.g. "/sdcard/Android/data/pkg/files" yields "/sdcard/" plus that name.
        string[] strarray = apkStr.Split(new string[] { "Android" }, StringSplitOptions.RemoveEmptyEntries);
        apkStr = strarray[0] + "EverestKinect1.apk";
        GameObject go = GameObject.Find("Button10");
        go.transform.GetChild(0).GetComponent<Text>().text = apkStr;
        MelneRoPlugin.Instance.InstallAPK(apkStr);
    }

    public void networkstate()
    {
        GameObject go = GameObject.Find("Button11");
        go.transform.GetChild(0).GetComponent<Text>().text = MelneRoPlugin.Instance.GetNetworkType();
    }

    public void Test_QuitToLuancher()
    {
        MelneRoManager._Instance.QuitToLuancher();
    }

    public void Test_Recenter()
    {
        MelneRoPlugin.Instance.Recenter();
    }

    public void Test_EnableHeadTrack()
    {
        // Flips the manager's head-tracking flag, then pauses or resumes the sensor to match the
        // new value.
        MelneRoManager._Instance.headTrackEnable = !MelneRoManager._Instance.headTrackEnable;

        if (MelneRoManager._Instance.headTrackEnable)
        {
            MelneRoPlugin.Instance.ResumeVRSSennsor();
        }
        else
        {
            MelneRoPlugin.Instance.PauseVRSSensor();
        }
    }
    #endregion
}
