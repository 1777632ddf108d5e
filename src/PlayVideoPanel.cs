/*
 * Holds the in-player menu button, forwards its clicks to OnMenuClick and keeps it hidden unless
 * gaze control is in use.
 */
using System;
using UnityEngine;
using VRStandardAssets.Utils;

public class PlayVideoPanel : MonoBehaviour {

    public VRInteractiveItem menu;
    public Action OnMenuClick;

	void Awake () {
        menu.OnClick += () =>
        {
            if (OnMenuClick != null)
            {
                Debug.Log("PlayVideoPanel.OnMenuClick");
                OnMenuClick();
            }
        };

        HideView();
	}

    /// <summary>
    /// Shows the menu only in gaze-control mode or when the gaze circle must show; otherwise it
    /// stays hidden from Awake.
    /// </summary>
    public void ShowView() {
        if (GlobalConfig.VRMode_GazeControl || GazeCirclePanel.NeedShowGaze)
        {
            this.menu.gameObject.SetActive(true);
        }
    }

    public void HideView() {
        this.menu.gameObject.SetActive(false);
    }

	void Start () {
	}

}
