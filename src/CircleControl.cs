using UnityEngine;
using VRStandardAssets.Utils;

/// <summary>
/// The gaze circle in front of the camera. Instance stays null until one comes alive, so callers
/// can tell that the scene has none.
/// </summary>
public class CircleControl : MonoBehaviour
{
    public static CircleControl Instance;

    /// <summary>
    /// The white loading circle that fills while a button is gazed at; it carries a GazeAnimation.
    /// </summary>
    public GameObject loadingCircleWhite;

    /// <summary>
    /// Where the white circle sits when it is not centred on a button.
    /// </summary>
    public Vector3 originPosWhite;

    public VREyeRaycaster vrEyeRaycaster;

    void Awake()
    {
        Instance = this;
        if (loadingCircleWhite != null)
        {
            originPosWhite = loadingCircleWhite.transform.localPosition;
        }
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }
}
