/*
 * Instantiates the UI/GalnetixFps prefab from Resources at start and takes its first child Text.
 * Every frame after all updates, it smooths the frame rate from unscaled delta time, so time scale
 * doesn't affect it. It then shows the rate as milliseconds per frame next to the rounded FPS.
 */
using UnityEngine;
using UnityEngine.UI;

public class GalnetixFps : SingletonMono<GalnetixFps>
{
    private float fps = 60;
    private Text txtFps;
    private const string DISPLAY_TEXT_FORMAT = "{0} msf ({1} FPS)";
    private const string MSF_FORMAT = "#.#";
    private const float MS_PER_SEC = 1000;
    private Text textField;
    public Camera cam;

    void Start () {
        GameObject objGoFps = Instantiate(Resources.Load ("UI/GalnetixFps") as GameObject);
        txtFps = objGoFps.GetComponentInChildren<Text>();
    }

    void LateUpdate () {
        float unscaledDeltaTime = Time.unscaledDeltaTime;
        // Weight grows with frame length: a 16 ms frame gives 0.016/0.516 ≈ 0.031, a 500 ms stall
        // gives 0.5, so long frames pull the average harder.
        float smoothingFactor = (unscaledDeltaTime/(0.5f + unscaledDeltaTime));
        float currentFps = (1.0f/unscaledDeltaTime);

        fps = Mathf.Lerp (fps, currentFps, smoothingFactor);

        float msf = (MS_PER_SEC/fps);


        if(txtFps!=null){
            txtFps.text = string.Format(DISPLAY_TEXT_FORMAT, msf.ToString(MSF_FORMAT), Mathf.RoundToInt(fps));
         }
     }
}
