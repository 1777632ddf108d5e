/*
 * Plays background music behind a VR on/off switch, fading the volume in and out and remembering
 * the choice in the PlayerPrefs key "SwitchState", where 2 means off and any other value means on.
 * A fade-out or fade-in is a 2.5-second DOTween tween on changeVolume; UpdateTween copies each
 * step into the AudioSource, and FadeComplete pauses the source once a fade-out ends. While a
 * fade-out is running, isWaitToPause is true, so a switch click during that time turns the music
 * back on instead of off. Both switch buttons share one click handler, and the latest instance is
 * published through the static Instance.
 */
using UnityEngine;
using DG.Tweening;
using VRStandardAssets.Utils;
using System;
using UnityEngine.UI;
using AVOSCloud;


public class BGMSwitchPanel : MonoBehaviour
{
    AudioSource m_audio;
    /// <summary>
    /// The tweened value that UpdateTween copies into the AudioSource volume on each tween update.
    /// </summary>
    public float changeVolume;
    public Tween lowerT;
    public Tween increaseT;

    public GameObject bgmSwitchOpen;
    public GameObject bgmSwitchClose;
    public VRInteractiveItem BtnBGMSwitchOpen;
    public VRInteractiveItem BtnBGMSwitchClose;

    public Action OnSwitchOpen;
    public Action OnSwitchClose;

    public static BGMSwitchPanel Instance;

    /// <summary>
    /// True from the start of a fade-out until FadeComplete, while the source is still audible but
    /// heading to a pause.
    /// </summary>
    bool isWaitToPause = false;

    private void Start()
    {
    }
    private void Awake()
    {
        m_audio = this.gameObject.GetComponent<AudioSource>();
        BtnBGMSwitchOpen.OnClick += OnSwitchClick;
        BtnBGMSwitchClose.OnClick += OnSwitchClick;
        Instance = this;
    }

    void OnSwitchClick()
    {
        // Both buttons lead here, and nothing toggles unless something has subscribed to
        // OnSwitchOpen; neither action is invoked in this class.
        if (OnSwitchOpen != null)
        {
            switchPlayState();
        }
    }

    public void beginPlay(AudioClip clip)
    {
        m_audio.clip = clip;
        m_audio.Play();
        // PlayerPrefs returns 0 for a missing key, so on first run the switch shows as on and the
        // clip plays.
        int state = PlayerPrefs.GetInt("SwitchState");
        if (state != 2)
        {
            bgmSwitchOpen.SetActive(true);
            bgmSwitchClose.SetActive(false);
            m_audio.Play();
        }
        else
        {
            bgmSwitchOpen.SetActive(false);
            bgmSwitchClose.SetActive(true);
            m_audio.Pause();
        }
        PlayerPrefs.SetInt("SwitchActive", 1);
    }

    public void switchPlayState()
    {
        int state = PlayerPrefs.GetInt("SwitchState");
        if (m_audio.isPlaying)
        {
            // A click during a fade-out reverses it instead of starting a second fade.
            if (isWaitToPause == true)
            {
                restartPlay();
            }
            else
            {
                lowerTheVolume();
                PlayerPrefs.SetInt("SwitchState", 2);
                bgmSwitchOpen.SetActive(false);
                bgmSwitchClose.SetActive(true);
            }
                
        }
        else
        {
            m_audio.Play();
            increaseTheVolume();
            PlayerPrefs.SetInt("SwitchState", 1);
            bgmSwitchOpen.SetActive(true);
            bgmSwitchClose.SetActive(false);
        }
            
    }
    void restartPlay()
    {
        //stop the lowerUp tween
        lowerT.Complete();
        m_audio.Pause();
        m_audio.Play();
        increaseTheVolume();
        PlayerPrefs.SetInt("SwitchState", 1);
        bgmSwitchOpen.SetActive(true);
        bgmSwitchClose.SetActive(false);
    }
    //Start音轨
    public void play()
    {
        int state = PlayerPrefs.GetInt("SwitchState");
        if (state != 2)
        {
            m_audio.Play();
            increaseTheVolume();
        }
        else
        {
            m_audio.Pause();
        }
    }
    //pause音轨
    public void pause()
    {
        //隐藏开关,音量快速下降。
        HideSwitch();
        // The source pauses only when the fade ends in FadeComplete, not right away.
        if (m_audio.isPlaying)
        {
            lowerTheVolume();
        }
    }

    public void LivePreviewPlayBGM()
    {
        int state = PlayerPrefs.GetInt("SwitchState");
        if (state != 2)
        {
            m_audio.Play();
            increaseTheVolume();
        }
        else
        {
            m_audio.Pause();
        }
    }

    public void LivePreviewPauseBGM()
    {
        if (m_audio.isPlaying)
        {
            lowerTheVolume();
        }
    }

    

    public void lowerTheVolume()
    {
        isWaitToPause = true;
        increaseT.Complete();
        changeVolume = m_audio.volume;
        // Example: at volume 0.8, changeVolume falls to 0 over 2.5 seconds, and UpdateTween
        // applies each step to the source.
        lowerT = DOTween.To(() => changeVolume, x => changeVolume = x, 0f, 2.5f);
        lowerT.OnComplete(FadeComplete);
        lowerT.OnUpdate(UpdateTween);
    }
    public void increaseTheVolume()
    {
        //stop the lowerUp tween
        lowerT.Complete();
        // The fade-in ramps from wherever changeVolume stands up to the global AudioListener
        // volume rather than to a fixed level.
        increaseT = DOTween.To(() => changeVolume, x => changeVolume = x, AudioListener.volume, 2.5f);
        increaseT.OnUpdate(UpdateTween);
    }

    public void FadeComplete() {
        isWaitToPause = false;
        m_audio.Pause();
    }
    public void UpdateTween()
    {
        m_audio.volume = changeVolume;
    }


    /// <summary>
    /// 展示Switch
    /// </summary>
    public void ShowSwitch()
    {
        int state = PlayerPrefs.GetInt("SwitchState");
        if (state != 2)
        {
            bgmSwitchOpen.SetActive(true);
            bgmSwitchClose.SetActive(false);
        }
        else
        {
            bgmSwitchOpen.SetActive(false);
            bgmSwitchClose.SetActive(true);
        }
    }
    /// <summary>
    /// 隐藏Switch
    /// </summary>
    public void HideSwitch()
    {
        bgmSwitchOpen.SetActive(false);
        bgmSwitchClose.SetActive(false);
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    
}
