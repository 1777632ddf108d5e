/*
 * Offers play next, replay and cancel after a video, and plays the next one by itself if none is
 * chosen within six seconds. ShowView sets autoPlay and starts the countdown. Each button clears
 * autoPlay before calling its action, so the countdown then does nothing. ShowToCamera turns the
 * parent to the viewer's horizontal heading and shows the reticle.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using VRStandardAssets.Utils;
using WelriRex;

public class ResumePlayPanel : MonoBehaviour {

#region 启动器
    public VRInteractiveItem play;
    public VRInteractiveItem replay;
    public VRInteractiveItem cancel;
    public Text playNextLabel;
    public ImageAnimation imageAnimation;


    /// <summary>
    /// True from ShowView until a choice is made; DelayPlayNext plays next only while it is still
    /// true.
    /// </summary>
    private bool autoPlay;

    private GalnetixReticle _reticle;
    public RotateWithCamera rotateWithCamera;
    private GalnetixReticle reticle
    {
        get
        {
            if (_reticle == null)
            {
                _reticle = FindObjectOfType<GalnetixReticle>();
            }
            return _reticle;
        }
    }

    public void SetLabel(string label)
    {
        playNextLabel.text = TextWidth.StripLengthWithSuffix(label, playNextLabel, 240);
    }

	void Awake () {
        this.play.OnClick += OnPlayNextVideo;
        this.replay.OnClick += OnReplayVideo;
        this.cancel.OnClick += OnCancelVideo;

        // LockUIWithCamera and UnlockUIWithCamera use the RotateWithCamera found on the parent
        // here.
        if (transform.parent.GetComponent<RotateWithCamera>() != null)
        {
            rotateWithCamera=transform.parent.GetComponent<RotateWithCamera>();
        }
        else
        {
            Debug.LogError("U need add component of RotateWithCammera"); 
        }
	}

    public Action OnPlayNext;
    public Action OnReplay;
    public Action OnCancel;

	void Start () {
        HideView();
	}

    /// <summary>
    /// autoPlay is cleared only when a handler is attached; without one the button does nothing and
    /// the countdown still fires.
    /// </summary>
    public void OnPlayNextVideo()
    {
        if (OnPlayNext != null)
        {
            autoPlay = false;
            OnPlayNext();
        }
    }

    public void OnReplayVideo()
    {
        if (OnReplay != null)
        {
            autoPlay = false;
            OnReplay();
        }
    }

    public void OnCancelVideo()
    {
        if (OnCancel != null)
        {
            autoPlay = false;
            OnCancel();
        }
    }

    public void ShowView() {

        gameObject.SetActive(true);
        imageAnimation.Reset();
        autoPlay = true;
        StartCoroutine(DelayPlayNext(6));
    }

    /// <summary>
    /// Deactivating the object also stops the countdown coroutine running on it.
    /// </summary>
    public void HideView()
    {
        gameObject.SetActive(false);
        if (reticle != null)
        {
            this.reticle.Hide();
        }
    }


    private IEnumerator DelayPlayNext(float time)
    {
        yield return new WaitForSeconds(time);
        if (autoPlay)
        {
            OnPlayNextVideo();
            autoPlay = false;
        }
    }


    public void ShowToCamera(bool isLockPanelInTheFront=false)
    {
        Transform camera = PlatformManager.instance.getTrackingCameraTransform();
        ShowDirection(this.transform.parent,camera.eulerAngles,isLockPanelInTheFront);
        this.reticle.Show();

    }

    /// <summary>
    /// Rotation is reset first so the result never builds on an earlier turn. Only the camera's yaw
    /// is used: camera angles (30, 90, 0) leave the parent at (0, 90, 0), level and facing the
    /// viewer's heading. With lockPanelToTheFront set, it stays at identity.
    /// </summary>
    protected void ShowDirection(Transform parent, Vector3 angle,bool lockPanelToTheFront=false)
    {
        parent.transform.rotation = Quaternion.identity;
        if (lockPanelToTheFront)
        {
            return;
        }
        Vector3 cameraAngle = new Vector3(0, angle.y, 0);
        parent.transform.Rotate(cameraAngle);
    }

    public void LockUIWithCamera()
    {
        rotateWithCamera.StartRotationWithCamera();
    }
    public void UnlockUIWithCamera()
    {
        rotateWithCamera.ResetRotation();
    }
    #endregion
}
