/*
 * Shows a 4G or Wi-Fi icon that follows the device's internet reachability, and a 24-hour clock,
 * refreshed by a frame-counted poll. Start finds the three child objects by name and hides both
 * icons. After that, Update calls Refresh on every 21st frame. Refresh changes the icons only when
 * the reachability state changes, but it rewrites the clock text on every call.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// 显示网络状态与时钟信息
/// </summary>
public class DisplaySysStatus : MonoBehaviour {

    private GameObject Image4G;
    private GameObject ImageWifi;
    private Text txtClock;

    /// <summary>
    /// Starts at the enum's default value, NotReachable, so an unreachable network on the first
    /// Refresh counts as no change; Start's HideAll has already handled that case.
    /// </summary>
    private NetworkReachability lastState;

    /// <summary>
    /// Frame counter for Update. It starts at 0, so the first Refresh runs on the 22nd frame (when
    /// i reaches 21). After that, the reset to 0 and the increment that follows make the gap 21
    /// frames.
    /// </summary>
    private int i;

    // Use this for initialization
	void Start () {
        Image4G = transform.Find("4g").gameObject;
        ImageWifi = transform.Find("wifi").gameObject;
        txtClock = transform.Find("clock").gameObject.GetComponent<Text>();
        HideAll();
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

    /// <summary>
    /// The icon changes only when reachability differs from the last state.
    /// </summary>
    private void Refresh(){
        NetworkReachability state = Application.internetReachability;
        if(state != lastState)
        {
            lastState = state;
            // Any state other than carrier data or LAN hides both icons.
            if(state == NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                ShowImage4G();
            }else
            {
                if(state == NetworkReachability.ReachableViaLocalAreaNetwork){
                    ShowImageWifi();
                }else{
                    HideAll();
                }
            }
        }
        // Formats with the invariant culture, so the text is always two-digit 24-hour time, for
        // example 14:05, whatever the device locale is.
        String clock = System.DateTime.Now.ToString("HH:mm",System.Globalization.DateTimeFormatInfo.InvariantInfo);
        txtClock.text = clock;
    }

	// Update is called once per frame
    void Update()
    {
        if (i > 20)
        {
            Refresh();
            i = 0;
        }
        i++;
    }
}
