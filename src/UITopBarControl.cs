/*
 * Drives a status bar: network icon, battery fill and percentage, Bluetooth icon, phone signal
 * fill and a secondary title bar. Awake subscribes to ReceiveMessage's static events and OnDestroy
 * unsubscribes; the handlers parse '|'-separated strings and update the UI. The last battery level
 * and Bluetooth state are static, so a newly created bar restores them in Start and OnEnable.
 * Network icons go through the wifiType property, which only redraws when the type changes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UITopBarControl : MonoBehaviour
{

    /// <summary>
    /// Set in OnEnable to the most recently enabled bar.
    /// </summary>
    public static UITopBarControl Instance { get; private set; }

    public Image _battery;

    /// <summary>
    /// Full width of the battery image, captured in Awake before any resize; every fill is a
    /// fraction of it.
    /// </summary>
    private float m_batteryRectx;
    public RawImage _wifi;
    public Texture _wifi_nice;
    public Texture _wifi_normal;
    public Texture _wifi_bad;
    public Texture _2G;
    public Texture _3G;
    public Texture _4G;
    public Text _batteryText;
    /// <summary>
    /// Last battery fraction from 0 to 1, shared by all bars; 0 means no reading yet, and Start
    /// then restores nothing.
    /// </summary>
    public static float m_batteryValue =0;


    public enum WifiType { Default, None, _2G,_3G,_4G, Wifi, Wifi_Nice, Wifi_Normal, Wifi_Bad}
    WifiType m_wifiType;

    /// <summary>
    /// Setting the same value again does nothing, so the current texture stays; the initial Default
    /// means the first real type always draws.
    /// </summary>
    public WifiType wifiType
    {
        get { return m_wifiType; }
        set
        {
            if (m_wifiType != value)
            {
                m_wifiType = value;
                SetWifi(m_wifiType);
            }
        }
    }

    public Image _blueTooth;
    public Sprite _blutTooehOn;
    public Sprite _blutTooehOff;
    public Image _signal;
    public Text _title;

    public GameObject _secendBar;
    private GameObject _secendBg;
    
    /// <summary>
    /// Static so a bar enabled later shows the last reported state.
    /// </summary>
    private static bool m_isBlueToothOpen;

    private void Awake()
    {
        // Must run before any battery update resizes the image, or the recorded full width would
        // be wrong.
        m_batteryRectx = _battery.rectTransform.rect.size.x;
        ReceiveMessage.OnNetWorkChange += OnWifiTypeChange;
        ReceiveMessage.OnWifiStrongChange += OnWifiStrongChange;
        ReceiveMessage.OnBlueToothSwitch += OnBlueToothSwitch;
        ReceiveMessage.OnBatteryChange += OnBatteryChange;
        ReceiveMessage.OnSignStrengthChange += OnGetPhoneSignal;
    }

    void OnEnable()
    {
        Instance = this;
        if (m_isBlueToothOpen)
        {
            _blueTooth.gameObject.SetActive(true);
            _blueTooth.sprite = _blutTooehOn;
        }
        else
        {
            _blueTooth.gameObject.SetActive(false);
        }
        
    }

    void Start()
    {
        // Also refreshes the network icon, but only once a battery value has arrived.
        if (m_batteryValue != 0)
        {
            SetWifi(MelneRoPlugin.Instance.GetNetworkType());
            Debug.Log("battery size : " + _battery.rectTransform.rect.size.x);
            // E.g. a full width of 40 and a value of 0.5 give 20, labelled "50%".
            float wight = m_batteryRectx * m_batteryValue;
            _battery.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, wight);          
            _batteryText.text = (int)(m_batteryValue * 100) + "%";
        }    
    }

    void OnDestroy()
    {
        ReceiveMessage.OnNetWorkChange -= OnWifiTypeChange;
        ReceiveMessage.OnWifiStrongChange -= OnWifiStrongChange;
        ReceiveMessage.OnBlueToothSwitch -= OnBlueToothSwitch;
        ReceiveMessage.OnBatteryChange -= OnBatteryChange;
        ReceiveMessage.OnSignStrengthChange -= OnGetPhoneSignal;
    }

    void OnBlueToothSwitch(string message)
    {
        // Only the exact message "12" shows the icon; every other value hides it.
        if(message.Equals("12"))
        {
            _blueTooth.gameObject.SetActive(true);
            _blueTooth.sprite = _blutTooehOn;
            m_isBlueToothOpen = true;
        }
        else
        {
            _blueTooth.gameObject.SetActive(false);
            m_isBlueToothOpen = false;
        }
    }
    public void SetWifi(string netType)
    {
        // Null or empty hides the icon; unrecognised strings leave the current type unchanged.
        if (string.IsNullOrEmpty(netType))
        {
            wifiType = WifiType.None;
        }
        else if (netType.Equals("2G"))
        {
            wifiType = WifiType._2G;
        }
        else if (netType.Equals("3G"))
        {
            wifiType = WifiType._3G;
        }
        else if (netType.Equals("4G"))
        {
            wifiType = WifiType._4G;
        }
        else if (netType.Equals("WIFI"))
        {
            wifiType = WifiType.Wifi;
        }
    }
    
    void SetWifi(WifiType type)
    {
        // Enabled first, so every type except None ends visible; Default keeps whatever texture
        // was already set.
        _wifi.enabled = true;
        if (type == WifiType.None)
        {
            _wifi.enabled = false;
        }
        else if (type == WifiType._2G)
        {
            _wifi.texture = _2G;
        }
        else if (type == WifiType._3G)
        {
            _wifi.texture = _3G;
        }
        else if (type == WifiType._4G)
        {
            _wifi.texture = _4G;
        }
        else if (type == WifiType.Wifi)
        {
            // Plain Wifi uses the same texture as Wifi_Nice.
            _wifi.texture = _wifi_nice;
        }
        else if(type == WifiType.Wifi_Bad)
        {
            _wifi.texture = _wifi_bad;
        }
        else if(type == WifiType.Wifi_Normal)
        {
            _wifi.texture = _wifi_normal;
        }
        else if(type == WifiType.Wifi_Nice)
        {
            _wifi.texture = _wifi_nice;
        }
    }

    void OnWifiTypeChange(string message)
    {
        SetWifi(message);
    }

    void OnWifiStrongChange(string message)
    {
        // The message is "kind|strength". For kind "3", a larger strength gives a worse icon: 1 to
        // 50 nice, 51 to 80 normal, 81 to 100 bad, and 0 or above 100 changes nothing. Kind "1"
        // re-queries the network type; other kinds are ignored.
        string[] ss = message.Split(new char[] { '|' });
        string wifiType = ss[0];
        int strong = int.Parse(ss[1]);
        if (wifiType.Equals("3"))
        {
            if (strong > 0 && strong <= 50)
            {
                this.wifiType = WifiType.Wifi_Nice;
            }
            else if (strong > 50 && strong <= 80)
            {
                this.wifiType = WifiType.Wifi_Normal;
            }
            else if (strong > 80 && strong <= 100)
            {
                this.wifiType = WifiType.Wifi_Bad;
            }
        }
        else if (wifiType.Equals("1"))
        {
            SetWifi(MelneRoPlugin.Instance.GetNetworkType());
        }
    }

    void OnBatteryChange(string message)
    {
        string[] mes = message.Split(new char[] { '|' });
        // The first field is a whole percentage, clamped to 0 to 1; e.g. "73" gives 0.73 and
        // "73%". Clamping keeps the fill within the captured full width.
        float battery = int.Parse(mes[0]) / 100.0f;
        battery = Mathf.Clamp01(battery);
        m_batteryValue = battery;
        Debug.Log("battery size : " + _battery.rectTransform.rect.size.x);
        float wight = m_batteryRectx * battery;
        _battery.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, wight);
        _batteryText.text = (int)(battery * 100) + "%";    
    }

    void OnGetPhoneSignal(string value)
    {
        string[] mes = value.Split(new char[] { '|' });
        int hasSignal = int.Parse(mes[0]);
        int signalValue = int.Parse(mes[1]);
        // The fill is zero unless the first field is 5; the second field then maps 1 to 5 onto
        // steps of 0.2, e.g. "5|3" gives 0.6. Values above 5 leave the fill unchanged.
        if (signalValue.Equals(0) || !hasSignal.Equals(5))
        {
            _signal.fillAmount = 0;
        }
        else if (signalValue.Equals(1))
        {
            _signal.fillAmount = 0.2f;
        }
        else if (signalValue.Equals(2))
        {
            _signal.fillAmount = 0.4f;
        }
        else if (signalValue.Equals(3))
        {
            _signal.fillAmount = 0.6f;
        }
        else if (signalValue.Equals(4))
        {
            _signal.fillAmount = 0.8f;
        }
        else if (signalValue.Equals(5))
        {
            _signal.fillAmount = 1.0f;
        }
    }


    public void SetSecondBarTitle(string title)
    {
        // A null or empty title hides the bar.
        if (string.IsNullOrEmpty(title))
        {
            HideSecondBar();
        }
        else
        {
            ShowSecondBar(title);
        }
    }

    public void ShowSecondBar(string title)
    {
        // Does nothing when no title Text is assigned.
        if (_title)
        {
            if (_secendBg) _secendBg.gameObject.SetActive(true);
            _secendBar.gameObject.SetActive(true);
            _title.gameObject.SetActive(true);
            // Titles over five characters are cut to five plus "..."; e.g. "Settings" becomes
            // "Setti...".
            if (title.Length > 5)
            {
                _title.text = StrRemove(title, 5);
            }
            else
            {
                _title.text = title;
            }
        }
    }

    public string StrRemove(string str, int index)
    {
        // Keeps the first index characters; index must not exceed the string's length.
        string str1 = str.Remove(index, str.Length - index);
        str1 = str1 + "...";
        return str1;
    }

    public void HideSecondBar()
    {
        if (_title)
        {
            if (_secendBg) _secendBg.gameObject.SetActive(false);
            _secendBar.gameObject.SetActive(false);
            _title.gameObject.SetActive(false);
            _title.text = string.Empty;
        }
    }
}
