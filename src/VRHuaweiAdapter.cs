using UnityEngine;
using VRStandardAssets.Utils;

/// <summary>
/// The Huawei headset's adapter: VRInput hands it the hand controller and the gaze raycaster.
/// The ray starts from the controller while one is connected, else from the head; the controller
/// model is shown or hidden on request.
/// </summary>
public class VRHuaweiAdapter : VRPlatformAdapter
{
    public GameObject Controller { get; set; }
    public VREyeRaycaster EyeRayCaster { get; set; }

    public override Transform getRaycastTransform()
    {
        if (rayCasterType == RayCasterType.RAY_CASTER_CONTROLLER && Controller != null)
        {
            return Controller.transform;
        }
        return getTrackingCameraTransform();
    }

    public override Transform getTrackingCameraTransform()
    {
        if (EyeRayCaster != null && EyeRayCaster.m_Camera != null)
        {
            return EyeRayCaster.m_Camera;
        }
        return base.getTrackingCameraTransform();
    }

    public override void HideController()
    {
        if (Controller != null)
        {
            Controller.SetActive(false);
        }
    }

    public override void ShowController()
    {
        if (Controller != null)
        {
            Controller.SetActive(true);
        }
    }

    public override void SwitchRayCaster(RayCasterType type)
    {
        base.SwitchRayCaster(type);
        if (EyeRayCaster != null)
        {
            EyeRayCaster.m_RayCaster = getRaycastTransform();
        }
    }
}
