/*
 * Animates a gaze-progress indicator on a UI Image through material parameters. OnPointerIn moves
 * the indicator onto the target, shows it and starts the timer. Over GAZE_TIME, Update then drives
 * _OffsetY down from 1 to 0, makes _ScaleX grow and then shrink, and advances _OffsetX, hiding the
 * image once the time runs out. OnPointerOut instead fades _Alpha over FADE_TIME and hides the
 * image after a fixed 0.5 s. ExecuteInEditMode makes Update run in the editor as well.
 */
using UnityEngine;
using DG.Tweening;

[ExecuteInEditMode]
public class WaterEffect : MonoBehaviour {

    /// <summary>
    /// Gives a visual indicator of progress of a gaze button
    /// using a progress bar texture and a mask of the same size
    /// </summary>

    /* --variables-- */
    float timer = 0; //计时器
    float fade_timer = 0;//渐暗计时器
    bool waiting = false; //标识准备进入下一时间段，开启“定时逻辑”
    bool fading = false; //标识开启“渐暗逻辑”

    private UnityEngine.UI.Image image;

    public Material material;

    //过程持续时间
    public float GAZE_TIME = 2.0f;
    //放大倍数
    public float SCALE_SCALE = 1.25f;
    //开始渐亮时间
    public float GROW_TIME = 0.7f;
    //渐暗持续时间
    public float FADE_TIME = 0.5f;
    void Start()
    {
        image = this.gameObject.GetComponent<UnityEngine.UI.Image>();
        waiting = false;
        timer = 0;
    }

    //启动“定时逻辑”
    private void StartTimer()
    {
        timer = 0;
        waiting = true;

        //打断“渐暗逻辑”
        fade_timer = 0;
        fading = false;
        // Setting alpha back to full cancels any fade still in progress from an earlier
        // pointer-out.
        material.SetFloat("_Alpha", 1f);

    }

    //停止“定时逻辑”
    private void EndTimer()
    {
        timer = 0;
        waiting = false;
        material.SetFloat("_OffsetY", 1f);
    }

    private void FadeWater()
    {
        fading = true;
        fade_timer = 0;
        waiting = false;
    }

    void Update()
    {
        //如果处于“渐暗逻辑”
        if (fading)
        {
            if (fade_timer <= FADE_TIME)
            {
                fade_timer += Time.deltaTime;
                // With FADE_TIME 0.5, the alpha after 0.25 s is 0.5.
                material.SetFloat("_Alpha", 1f - (fade_timer / FADE_TIME));
            }
            //如果渐暗完成退出，重置
            if (fade_timer > FADE_TIME)
            {
                fade_timer = 0;
                fading = false;
                //重置相关参数
                Reset();
            }
        }
        //如果进入下一时间段，退出
        if (timer > GAZE_TIME && waiting)
        {
            // This check runs before the increment below, so the image is hidden on the frame
            // after the timer has passed GAZE_TIME.
            HideWater();
            waiting = false;
        }

        //处于“定时逻辑”
        if (timer <= GAZE_TIME && waiting)
        {
            timer += Time.deltaTime;
            // With GAZE_TIME 2, a timer of 1 s gives an _OffsetY of 0.5.
            material.SetFloat("_OffsetY", 1f - (timer / GAZE_TIME));

            float xscale;
            float offsetx = (timer / 2f);
            // With the defaults, the switch comes at 2 × 0.7 = 1.4 s. In the grow branch, xscale
            // there is 0.7 × 1.25 = 0.875. The shrink branch gives (1 − 0.7) × (0.7 / 0.3) × 1.25
            // = 0.875 at the same moment, so the scale is continuous and falls to 0 at GAZE_TIME.
            if (timer < GAZE_TIME * GROW_TIME)
            {
                xscale = timer / GAZE_TIME * SCALE_SCALE;
                offsetx = timer / 2f;
            }
            else
            {
                xscale = (1 - (timer / GAZE_TIME)) * (GROW_TIME / (1 - GROW_TIME)) * SCALE_SCALE;

                // At the switch the offset jumps by a factor of 2.5. At 1.4 s, for example, it
                // goes from 0.7 to 1.75.
                offsetx = (timer / 2f) * 2.5f;
            }

            material.SetFloat("_ScaleX", xscale * 0.5f);
            material.SetFloat("_OffsetX", offsetx);
        }


        // The A, D and S keys simulate pointer events against objects found by the names PlayBtn
        // and LockBtn.
        if (Input.GetKeyDown(KeyCode.A))
        {
            print("U have input A");
            OnPointerIn(GameObject.Find("PlayBtn"), 1);
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            print("U have input D");
            OnPointerOut();
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            print("U have input S");
            OnPointerIn(GameObject.Find("LockBtn"), 1);
        }
    }

    //重置相关参数
    private void Reset()
    {
        timer = 0;
        fade_timer = 0;
        waiting = false;
        fading = false;
        material.SetFloat("_OffsetY", 1f);
        material.SetFloat("_Alpha", 1f);
    }

    //控制时调用，包括开启“定时逻辑”、控制图片的大小、位置
    public void OnPointerIn(GameObject obj, float scale)
    {
        this.gameObject.transform.localPosition = obj.transform.localPosition;
        this.gameObject.transform.DOScale(scale, 0.5f);
        // Cancelling here stops a hide still pending from an earlier OnPointerOut from turning the
        // re-shown image off.
        CancelInvoke("HideWater");
        ShowWater();
        StartTimer();
    }
    //控制时调用，包括启动“渐暗逻辑”，设置倒计时后关闭图片显示
    public void OnPointerOut()
    {
        this.gameObject.transform.DOScale(1, 0.5f);
        FadeWater();
        // The 0.5 s delay is fixed and does not follow FADE_TIME.
        Invoke("HideWater", 0.5f);
    }

    //关闭图片显示
    void HideWater()
    {
        image.enabled = false;
    }

    //开启图片显示
    void ShowWater()
    {
        image.enabled = true;
    }

    /// <summary>
    /// Disabling the component clears both timers and both modes, and restores _OffsetY and _Alpha
    /// to 1.
    /// </summary>
    void OnDisable()
    {
        Reset();
    }

}
