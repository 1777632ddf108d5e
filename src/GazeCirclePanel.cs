/*
 * Switches the VR eye raycaster between the camera and a child gaze-lock transform while a gaze
 * circle is shown. On first use, LoadGazeCircle finds the child components, parents the panel
 * under the camera and redirects the raycaster; later loads only redirect it. UnloadGazeCircle
 * points the raycaster back at the camera and clears locking, and a static flag tells other code
 * whether gaze is active.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using VRStandardAssets.Utils;
using WelriRex;

public class GazeCirclePanel : MonoBehaviour
{

    public CircleControl circleControl;

    public LockGazeRaycast lockGazeRaycast;

    private Transform originTrans;

    public VREyeRaycaster vrEyeRaycaster;

    public const float GAZE_DURATION = 2.5f;

    /// <summary>
    /// Static, so every instance shares it; NeedShowGaze reads it.
    /// </summary>
    private static bool showGaze = false;

    public void LoadGazeCircle()
    {
        showGaze = true;
        // originTrans is only set once a camera was found, so until then each load looks up the
        // components again.
        if (circleControl != null && lockGazeRaycast != null && originTrans != null)
        {
            vrEyeRaycaster.m_RayCaster = lockGazeRaycast.transform;
        }
        else
        {
            circleControl = this.gameObject.GetComponentInChildren<CircleControl>();
            lockGazeRaycast = this.gameObject.GetComponentInChildren<LockGazeRaycast>();
			vrEyeRaycaster = FindObjectOfType<VREyeRaycaster>() as VREyeRaycaster;
            circleControl.vrEyeRaycaster = vrEyeRaycaster;

            if (vrEyeRaycaster.m_Camera != null && vrEyeRaycaster.m_RayCaster != null)
            {
                GameObject rootObj = vrEyeRaycaster.m_Camera.gameObject;
                // Passing false keeps the panel's local pose, so it sits at a fixed offset from
                // the camera and moves with it.
                this.gameObject.transform.SetParent(rootObj.transform, false);
                lockGazeRaycast.CameraTransform = vrEyeRaycaster.m_Camera;
                originTrans = vrEyeRaycaster.m_Camera;
                vrEyeRaycaster.m_RayCaster = lockGazeRaycast.transform;
            }
            else
            {
                Debug.Log("vrEyeRaycaster.m_Camera == null");
            }
        }
    }

    public void UnloadGazeCircle()
    {
        showGaze = false;
        // Restores the camera as ray origin only if a load found one.
        if (vrEyeRaycaster != null && originTrans != null)
        {
            vrEyeRaycaster.m_RayCaster = originTrans;
        }
        if (lockGazeRaycast != null)
        {
            lockGazeRaycast.isLocking = false;
        }
    }

    public static bool NeedShowGaze
    {
        get { return GazeCirclePanel.showGaze; }
    }

    public void Update()
    {
        // The U and J keys post show and hide notifications through the facade.
        if (Input.GetKeyDown(KeyCode.U))
        {
            ApplicationFacade.Instance.SendNotification("GAZE_SHOW");
        }
        if (Input.GetKeyDown(KeyCode.J))
        {
            ApplicationFacade.Instance.SendNotification("GAZE_HIDE");
        }
    }
}
