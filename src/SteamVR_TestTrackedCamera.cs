using UnityEngine;

public class SteamVR_TestTrackedCamera : MonoBehaviour
{
    public UnityEngine.Material material;
    public Transform target;

    // TrackedCamera properties have getter and setter. but cannot set in the inspector.
    public bool undistorted = true;
    public bool cropped = true;

    void OnEnable()
    {
        var source = SteamVR_TrackedCamera.Source(undistorted);
        source.Acquire();

        // Setting enabled to false here runs OnDisable, which releases the source acquired above,
        // so acquire and release stay paired.
        if (!source.hasCamera)
            enabled = false;
    }

    void OnDisable()
    {
        material.mainTexture = null;

        // undistorted must not change while enabled, so that the source released here is the one
        // that was acquired.
        var source = SteamVR_TrackedCamera.Source(undistorted);
        source.Release();
    }

    void Update()
    {
        var source = SteamVR_TrackedCamera.Source(undistorted);
        Texture2D texture = source.texture;

        // If the camera hasn't sent a new frame, texture will be null.
        // Simply keep rendering till we find one available.
        if (texture == null)
            return;

        material.mainTexture = texture;

        var aspectRatio = texture.width / (float)texture.height;

        if (cropped)
        {
            // The frame bounds allow for cropping (for example, to accomodate
            // having a separate aspect ratio for left & right eyes).
            var frameBounds = source.frameBounds;

            // Set offset and scale to use only the cropped portion.
            material.mainTextureOffset = new Vector2(frameBounds.uMin, frameBounds.vMin);
            var uMax = frameBounds.uMax - frameBounds.uMin;
            var vMax = frameBounds.vMax - frameBounds.vMin;
            material.mainTextureScale = new Vector2(uMax, vMax);

            // Example: a 1280x720 texture with u from 0 to 0.5 and v from 0 to 1 gives 1.78 × 0.5
            // ≈ 0.89. The target's height below then becomes 1 / 0.89 ≈ 1.12.
            aspectRatio *= Mathf.Abs(uMax / vMax);
        }
        else
        {
            // Defaults for undistorted camera.
            material.mainTextureOffset = Vector2.zero;
            // A v scale of -1 flips the image vertically.
            material.mainTextureScale = new Vector2(1, -1);
        }

        target.localScale = new Vector3(1, 1 / aspectRatio, 1);

        if (source.hasTracking)
        {
            var rigidTransform = source.transform;
            target.localPosition = rigidTransform.pos;
            target.localRotation = rigidTransform.rot;
        }
    }
}
