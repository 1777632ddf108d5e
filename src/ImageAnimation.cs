using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills an image from empty to full over duration seconds, counting the wait before something
/// happens on its own (the resume panel plays the next video after 6 s).
/// </summary>
public class ImageAnimation : MonoBehaviour
{
    public float duration = 6f;
    private Image image;
    private float startTime;

    void Awake()
    {
        image = GetComponent<Image>();
    }

    /// <summary>
    /// Starts the fill again from empty.
    /// </summary>
    public void Reset()
    {
        startTime = Time.time;
        if (image != null)
        {
            image.fillAmount = 0f;
        }
    }

    void Update()
    {
        if (image != null && duration > 0f)
        {
            image.fillAmount = Mathf.Clamp01((Time.time - startTime) / duration);
        }
    }
}
