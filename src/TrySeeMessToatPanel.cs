/*
 * Shows one of four trial-viewing messages and forwards their VR button clicks to three callbacks
 * that the owner assigns. Each Show method first calls HideAll, which makes the panel active and
 * turns off all four messages. It then sets the panel's rotation and turns on either the logged-in
 * or the not-logged-in variant, based on GalnetixUserManager.Instance.isLogin. The panel's
 * rotation comes either from the rotation saved in Awake or from the tracking camera's yaw.
 */
using UnityEngine;
using System;

public class TrySeeMessToatPanel : MonoBehaviour {
    public GameObject TrySeeMessageHasLogin;

    public GameObject TrySeeMessageNotLogin;

    public GameObject TrySeeEndMessageEndNotLogin;

    public GameObject TrySeeEndMessageEndHasLogin;

    public VRStandardAssets.Utils.VRInteractiveItem BtnMessHasLoginClose;
    public VRStandardAssets.Utils.VRInteractiveItem BtnMessNotLoginVipLogin;
    public VRStandardAssets.Utils.VRInteractiveItem BtnMessNotLoginClose;

    public VRStandardAssets.Utils.VRInteractiveItem BtnTrySeeEndNotLoginVipLogin;
    public VRStandardAssets.Utils.VRInteractiveItem BtnTrySeeEndNotLoginExit;

    public VRStandardAssets.Utils.VRInteractiveItem BtnTrySeeEndHasLoginExit;

    public Action onClickBtnMessHasLoginClose;
    public Action onClickBtnMessNotLoginVipLogin;
    public Action onClickBtnTrySeeEndNotLoginExit;

    /// <summary>
    /// Rotation captured in Awake; justShowControl restores it for movie or series content when the
    /// local category is not used.
    /// </summary>
    public Quaternion qu ;

    void Awake()
    {
        qu = gameObject.transform.rotation;

        // The callbacks are called without a null check, so they must be assigned before any
        // button is clicked. Each lambda reads the field at click time, so assigning them after
        // Awake works. Both close buttons share one callback, both VIP login buttons share
        // another, and both exit buttons share the third.
        if(BtnMessHasLoginClose != null) BtnMessHasLoginClose.OnClick += () => {
            onClickBtnMessHasLoginClose();
        };
        if(BtnMessNotLoginVipLogin != null) BtnMessNotLoginVipLogin.OnClick += () => {
            onClickBtnMessNotLoginVipLogin();
        };
        if(BtnMessNotLoginClose != null) BtnMessNotLoginClose.OnClick += () => {
            onClickBtnMessHasLoginClose();
        };

        if(BtnTrySeeEndNotLoginVipLogin != null) BtnTrySeeEndNotLoginVipLogin.OnClick += () => {
            onClickBtnMessNotLoginVipLogin();
        };
        if(BtnTrySeeEndNotLoginExit != null) BtnTrySeeEndNotLoginExit.OnClick += () => {
            onClickBtnTrySeeEndNotLoginExit();
        };

        if(BtnTrySeeEndHasLoginExit != null) BtnTrySeeEndHasLoginExit.OnClick += () => {
            onClickBtnTrySeeEndNotLoginExit();
        };
    }
	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {
	}

    public void ShowViewTrySeeMessageHasLogin(bool isMovieOrMovieLibrarySeries)
    {
        // HideAll runs first so that exactly one message ends up active, even when the panel
        // switches from a trial message to an end message.
        HideAll();
        justShowControl(isMovieOrMovieLibrarySeries);

        if(GalnetixUserManager.Instance.isLogin){
            if(!TrySeeMessageHasLogin.activeInHierarchy){
                TrySeeMessageHasLogin.SetActive(true);
            }
        }else{
            if(!TrySeeMessageNotLogin.activeInHierarchy){
                TrySeeMessageNotLogin.SetActive(true);
            }
        }
    }

    public void ShowViewTrySeeEndMessageEndNotLogin(bool isMovieOrMovieLibrarySeries)
    {
        HideAll();
        justShowControl(isMovieOrMovieLibrarySeries);

        // The four message objects are assigned in the inspector and are expected to be set here,
        // because only HideAll checks them for null.
        if(GalnetixUserManager.Instance.isLogin){
            if(!TrySeeEndMessageEndHasLogin.activeInHierarchy){
                TrySeeEndMessageEndHasLogin.SetActive(true);
            }
        }else{
            if(!TrySeeEndMessageEndNotLogin.activeInHierarchy){
                TrySeeEndMessageEndNotLogin.SetActive(true);
            }
        }
    }

    /// <summary>
    /// ShowView comes first, so hiding the messages never leaves the panel itself inactive; the
    /// panel is active with no message showing until the caller turns one on.
    /// </summary>
    void HideAll(){
        ShowView();
        if(TrySeeMessageHasLogin != null){
            TrySeeMessageHasLogin.SetActive(false);
        }
        if(TrySeeMessageNotLogin != null){
            TrySeeMessageNotLogin.SetActive(false);
        }
        if(TrySeeEndMessageEndNotLogin != null){
            TrySeeEndMessageEndNotLogin.SetActive(false);
        }
        if(TrySeeEndMessageEndHasLogin != null){
            TrySeeEndMessageEndHasLogin.SetActive(false);
        }
    }

    /// <summary>
    /// Re-orients the panel without changing which message is visible.
    /// </summary>
    public void updateTryseePosition(bool isMovieOrMovieLibrarySeries)
    {
        justShowControl(isMovieOrMovieLibrarySeries);
    }

    public void ShowView()
    {
        // ShowController runs only when the panel goes from inactive to active, so repeated calls
        // do not repeat it; HideView mirrors this with HideController.
        if (!gameObject.activeInHierarchy)
        {
            gameObject.SetActive(true);
            PlatformManager.instance.ShowController();
        }
    }

    public void HideView()
    {
        if (gameObject.activeInHierarchy)
        {
            gameObject.SetActive(false);
            PlatformManager.instance.HideController();
        }
    }

    void justShowControl(bool isMovieOrMovieLibrarySeries){
        Transform trackingTransform = PlatformManager.instance.getTrackingCameraTransform();
        // The saved rotation applies only to movie or series content when the local category is
        // off; every other case turns the panel to face the camera's heading.
        if (!GalnetixDataManager.useLocalCategory && isMovieOrMovieLibrarySeries)
        {
            gameObject.transform.rotation = qu;
        }
        else
        {
            this.ShowControl(this.transform, Vector3.one, this.transform.localScale, trackingTransform.eulerAngles);
        }
    }

    protected void ShowControl(Transform parent, Vector3 pos, Vector3 localScale, Vector3 angle)
    {

        // Only the yaw is kept: camera angles (20, 90, 5) give a panel rotation of (0, 90, 0), so
        // the panel stays upright.
        parent.transform.rotation = Quaternion.identity;
        parent.transform.Rotate(new Vector3(0, angle.y, 0));

    } 
}
