/*
 * Drives a material through a three-stage cycle of fade-in, progress fill and fade-out, and turns
 * the object each frame to match the tracking camera's orientation. FadeIn starts the cycle, and
 * Update then advances it one frame at a time using Time.deltaTime and the flag field. The hint
 * object is shown when a cycle starts and hidden once the fade-out finishes. OnEnable zeroes both
 * timers and the material values but leaves flag unchanged.
 */
using UnityEngine;

public class IMaxOutlineFadeControl : MonoBehaviour {

    public Material material;

    private float fade_timer = 0;//渐暗计时器
    private float progress_timer = 0;//进度计时器
    public float FADE_TIME = 0.4f;
    public float PROGRESS_TIME = 3.5f;
    public float maxAlpha = 1f;

    /// <summary>
    /// Only FadeIn moves the state from 0 to 1. Update then steps 1 to 2 to 3 and back to 0.
    /// </summary>
    private int flag=0;//0 is close, 1 is fade in, 2 is progress, 3 is fade out

    public GameObject hint;

	// Use this for initialization
	void Start () {
	
	}

    void OnEnable()
    {
        fade_timer = 0;
        progress_timer = 0;
        material.SetFloat("_Progress", 0);
        material.SetFloat("_Alpha", 0);
        if(hint!=null)
            hint.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {

        Vector3 cameraEuler = PlatformManager.instance.getTrackingCameraTransform().eulerAngles;
        // Copying the camera's Euler angles each frame keeps the outline facing the same way as
        // the tracked view.
        this.transform.eulerAngles = new Vector3(cameraEuler.x,cameraEuler.y,cameraEuler.z);

        if (fade_timer < FADE_TIME && flag == 1)
        {
            fade_timer += Time.deltaTime;
            // Alpha rises linearly. With FADE_TIME 0.4, alpha after 0.2 s is 0.5 × maxAlpha.
            material.SetFloat("_Alpha", fade_timer / FADE_TIME * maxAlpha);
        }
        if (fade_timer > FADE_TIME && flag == 1)
        {
            fade_timer = 0;
            progress_timer = 0;
            flag = 2;
        }

        if (progress_timer < PROGRESS_TIME && flag == 2)
        {
            progress_timer += Time.deltaTime;
            // _Progress runs from 0 to 100. With PROGRESS_TIME 3.5, a timer of 1.75 s gives 50.
            material.SetFloat("_Progress", progress_timer * 100 / PROGRESS_TIME);
        }
        if (progress_timer >= PROGRESS_TIME && flag == 2)
        {
            flag = 3;
            fade_timer = 0;
        }

        if (fade_timer < FADE_TIME && flag == 3)
        {
            fade_timer += Time.deltaTime;
            // Alpha falls from maxAlpha by the same linear rate that the fade-in used.
            material.SetFloat("_Alpha", maxAlpha - fade_timer / FADE_TIME);
        }
        if (fade_timer > FADE_TIME && flag == 3)
        {
            fade_timer = 0;
            flag = 0;
            if(hint!=null)
                hint.SetActive(false);
        }
    }

    /// <summary>
    /// Calling this at any stage, even in the middle of a cycle, restarts the cycle from zero alpha
    /// and zero progress.
    /// </summary>
    public void FadeIn()
    {
        progress_timer = 0;
        fade_timer = 0;
        flag = 1;
        if(hint!=null)
            hint.SetActive(true);
        material.SetFloat("_Progress", 0);
        material.SetFloat("_Alpha", 0);
    }
    
}
