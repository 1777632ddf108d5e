using UnityEngine;
using VRStandardAssets.Utils;

/// <summary>
/// The platform adapter of a player without a headset SDK (editor, desktop): the head is the gaze
/// raycaster's camera, or this object when there is none; there is no hand controller, and the
/// back key is always left to the app. Its feature switches are those of this build
/// (GlobalConfig): BGM, local videos, live previews played on card hover and the cinema light.
/// </summary>
public class VRPlatformAdapter : MonoBehaviour, IPlatformAdapter, IPlatformConfig
{
    protected RayCasterType rayCasterType = RayCasterType.RAY_CASTER_HELMET;
    private Quaternion _awakeRotation = Quaternion.identity;

    /// <summary>
    /// How far the controller's drawn ray reaches.
    /// </summary>
    public float DefaultRayLength
    {
        get { return 10f; }
    }

    public virtual Transform getRaycastTransform()
    {
        return getTrackingCameraTransform();
    }

    public virtual Transform getTrackingCameraTransform()
    {
        VREyeRaycaster eye = FindObjectOfType<VREyeRaycaster>();
        if (eye != null && eye.m_Camera != null)
        {
            return eye.m_Camera;
        }
        return transform;
    }

    public virtual void Recenter()
    {
        UnityEngine.VR.InputTracking.Recenter();
    }

    public virtual void QuitApp()
    {
        Application.Quit();
    }

    /// <summary>
    /// Without a headset SDK there is no tracking or rendering to pause.
    /// </summary>
    public virtual void PauseApplication(bool pauseStatus)
    {
    }

    public IPlatformConfig Config()
    {
        return this;
    }

    public virtual void HideController()
    {
    }

    public virtual void ShowController()
    {
    }

    public virtual void SwitchRayCaster(RayCasterType type)
    {
        rayCasterType = type;
    }

    /// <summary>
    /// Keeps the head's rotation when the app goes to the background.
    /// </summary>
    public virtual void SaveAwakeInfo()
    {
        _awakeRotation = getTrackingCameraTransform().localRotation;
    }

    /// <summary>
    /// Puts the head back over the origin on the floor plane (x and z), keeping its height.
    /// </summary>
    public virtual void ResetXZ()
    {
        Transform head = getTrackingCameraTransform();
        head.localPosition = new Vector3(0f, head.localPosition.y, 0f);
    }

    /// <summary>
    /// Back in front: the head turns back to the rotation kept by SaveAwakeInfo.
    /// </summary>
    public virtual void OnApplicationBecomeFocus()
    {
        getTrackingCameraTransform().localRotation = _awakeRotation;
    }

    /// <summary>
    /// True when the platform used the back key itself, so the app must not.
    /// </summary>
    public virtual bool DealBackEvent()
    {
        return false;
    }

    public bool IsHighEffect()
    {
        return false;
    }

    public bool NeedFeatureVideoH265()
    {
        return false;
    }

    public bool NeedFeatureBgm()
    {
        return true;
    }

    public bool NeedFeatureLocalVideo()
    {
        return GlobalConfig.ShowLocalVideos;
    }

    public bool NeedFeatureVip()
    {
        return GlobalConfig.ShowLoginView;
    }

    public bool NeedFeatureCardHoverAnimation()
    {
        return false;
    }

    public bool NeedFeatureCardHoverVideoPlay()
    {
        return true;
    }

    public bool NeedFeatureCinemaVideoPlayingLight()
    {
        return true;
    }
}
