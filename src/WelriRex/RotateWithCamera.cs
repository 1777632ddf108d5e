using UnityEngine;

namespace WelriRex
{
    /// <summary>
    /// Locks an object (a screen or a panel's parent) to the head: once started, it turns as the
    /// camera turns, keeping the angle it had to the camera at the start. ResetRotation lets it go
    /// and puts it back to no rotation.
    /// </summary>
    public class RotateWithCamera : MonoBehaviour
    {
        private bool rotating = false;
        private Vector3 startAngles;
        private Vector3 cameraStartAngles;

        public void StartRotationWithCamera()
        {
            Transform cameraTrans = PlatformManager.instance.getTrackingCameraTransform();
            startAngles = transform.eulerAngles;
            cameraStartAngles = cameraTrans.eulerAngles;
            rotating = true;
        }

        public void ResetRotation()
        {
            rotating = false;
            transform.rotation = Quaternion.identity;
        }

        void LateUpdate()
        {
            if (!rotating)
                return;
            Transform cameraTrans = PlatformManager.instance.getTrackingCameraTransform();
            transform.eulerAngles = startAngles + (cameraTrans.eulerAngles - cameraStartAngles);
        }
    }
}
