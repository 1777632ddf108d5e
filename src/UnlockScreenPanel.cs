/*
 * Shows an unlock button while the gaze is on a collider and hides it two seconds after the gaze
 * leaves. Looking at the button itself cancels the pending hide. Clicks are passed to
 * OnUnlockClick. GazeCirclePanel.NeedShowGaze decides whether the button can appear at all.
 */
using UnityEngine;
using System;

public class UnlockScreenPanel : MonoBehaviour {
    public VRStandardAssets.Utils.VRInteractiveItem BtnUnlockScreen;
    
    public VRStandardAssets.Utils.VRInteractiveItem UnlockCollider;

    public Action OnUnlockClick;

    private VRStandardAssets.Utils.GalnetixReticle reticle;

	void Awake () {

        reticle = GameObject.FindObjectOfType<VRStandardAssets.Utils.GalnetixReticle>();

        BtnUnlockScreen.OnClick += () => {
           if(OnUnlockClick != null) OnUnlockClick();
        };
        // Looking at the button cancels the hide scheduled when the gaze left the collider, so the
        // button stays while it is being looked at.
        BtnUnlockScreen.OnOver += () => { CancelInvoke("HideButton"); };

        UnlockCollider.OnOver += () =>
        {
            ShowButton();
            CancelInvoke("HideButton");
            if (reticle != null)
                reticle.ShowDot();

        };
        // Invoke and CancelInvoke find HideButton by its string name, so renaming that method
        // silently stops the delayed hide.
        UnlockCollider.OnOut += () => { Invoke("HideButton", 2f); };


        if (!GazeCirclePanel.NeedShowGaze)
            BtnUnlockScreen.gameObject.SetActive(false);
	}


    public void ShowView()
    {
        gameObject.SetActive(true);
    }

    public void HideView()
    {
        gameObject.SetActive(false);
    }

    public void ShowButton()
    {
        if(GazeCirclePanel.NeedShowGaze) 
            BtnUnlockScreen.gameObject.SetActive(true);
    }

    public void HideButton()
    {
        BtnUnlockScreen.gameObject.SetActive(false);
        if (reticle != null)
            reticle.Hide();
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
