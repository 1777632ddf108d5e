/*
 * StartAnimation records the start time that Update measures against each frame. Reset stops the
 * updates and empties the fill, and without an Image every fill does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills the loading circle's image over the gaze dwell time, from empty to full.
/// </summary>
public class GazeAnimation : MonoBehaviour
{
    private Image image;
    private bool playing = false;
    private float startTime;

    void Awake()
    {
        image = GetComponent<Image>();
    }

    public void StartAnimation()
    {
        startTime = Time.time;
        playing = true;
        SetFill(0f);
    }

    public void Reset()
    {
        playing = false;
        SetFill(0f);
    }

    void Update()
    {
        if (!playing)
            return;
        // Example: if the duration were 2 s, then 1 s in gives 0.5, and from 2 s on the fill
        // clamps to 1 and stops.
        float fill = (Time.time - startTime) / GazeCirclePanel.GAZE_DURATION;
        if (fill >= 1f)
        {
            fill = 1f;
            playing = false;
        }
        SetFill(fill);
    }

    private void SetFill(float fill)
    {
        if (image != null)
        {
            image.fillAmount = fill;
        }
    }
}
