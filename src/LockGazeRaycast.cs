using UnityEngine;

/// <summary>
/// The gaze ray's origin while the gaze circle is up. It follows the head camera; while locked it
/// keeps the pose it had, so a locked screen is not aimed at by turning the head.
/// </summary>
public class LockGazeRaycast : MonoBehaviour
{
    private Transform cameraTransform;
    private bool locking = false;

    public Transform CameraTransform
    {
        set { cameraTransform = value; }
    }

    public bool isLocking
    {
        set { locking = value; }
    }

    void LateUpdate()
    {
        if (locking || cameraTransform == null)
            return;
        transform.position = cameraTransform.position;
        transform.rotation = cameraTransform.rotation;
    }
}
