/*
 * Controls the lighting level of two cinema screen-side materials by tweening their _LerpTex
 * float: 0 for Entry, 0.5 for StartPlay and 1 for Immerse. State, materials and flags are static,
 * so the static calls from other code act on the materials taken by the most recent Awake. The
 * half-on state is first reached through TherterLightHalfOn_FirstFrameReady, after which
 * FixedUpdate counts ten seconds and moves to Immerse. When the platform config asks for it,
 * Update also copies the playing video texture onto both materials once per enable.
 */
using UnityEngine;
using DG.Tweening;

public class TheaterStateCtrlManager : MonoBehaviour {

    public enum TheaterState
    {
        Entry,
        StartPlay,
        Immerse,
    }

    public GameObject m_cinemaLeft;
    public GameObject m_cimaRight;

    private static Material m_theaterLeft;
    private static Material m_theaterRight;

    private static TheaterState m_theaterState;

    /// <summary>
    /// isdone marks that the video texture has been assigned since the last enable or reset; isshow
    /// is true only while the component is enabled.
    /// </summary>
    private static bool isdone;
    static  bool isshow;

    private static float m_timePass;
    private static bool b_CanChangeToLightOff;

    private  static  void ChangeTheaterState(TheaterState theaterState)
    {
        // Tweens only on a real change and only while shown, but the new state is stored in every
        // case, so a change made while hidden is recorded with no visual effect.
        if (theaterState != m_theaterState && isshow)
        {
            Debug.LogWarning("ChangeTheaterState") ;
            if (theaterState == TheaterState.Entry)
            {
                if (isshow)
                {
                    // Each tween runs for 3 seconds from the current value, so a new change starts
                    // from wherever the previous tween left off.
                    m_theaterLeft.DOFloat(0.0f, "_LerpTex", 3.0f);
                    m_theaterRight.DOFloat(0.0f, "_LerpTex", 3.0f);
                }

            }
            else if (theaterState == TheaterState.StartPlay)
            {
                if (isshow)
                {
                    m_theaterLeft.DOFloat(0.5f, "_LerpTex", 3.0f);
                    m_theaterRight.DOFloat(0.5f, "_LerpTex", 3.0f);
                }
            }

            else if (theaterState == TheaterState.Immerse)
            {
                if (isshow)
                {
                    m_theaterLeft.DOFloat(1.0f, "_LerpTex", 3.0f);
                    m_theaterRight.DOFloat(1.0f, "_LerpTex", 3.0f);
                }
            }
        }
               

        m_theaterState = theaterState;
    }

    /// <summary>
    /// Starts true; TheaterLightHalfOn is ignored until TherterLightHalfOn_FirstFrameReady clears
    /// this flag, and QuitTheater sets it back to true.
    /// </summary>
    private static bool b_FirstFrameReady = true;

    public static void TheaterLightOn()
    {
        ChangeTheaterState(TheaterState.Entry);
    }

    public static void TheaterLightHalfOn()
    {
        if (!b_FirstFrameReady)
        {
            Debug.LogWarning("TheaterLightHalfOn");
            ChangeTheaterState(TheaterState.StartPlay);
            m_timePass = 0.0f;
            b_CanChangeToLightOff = true;
        }
    }

    public static void TheaterLightOff()
    {
        ChangeTheaterState(TheaterState.Immerse);
    }

    public static void TherterLightHalfOn_FirstFrameReady()
    {
        Debug.LogWarning("TherterLightHalfOnFirstFrameReady");
        ChangeTheaterState(TheaterState.StartPlay);
        m_timePass = 0.0f;
        b_CanChangeToLightOff = true;
        b_FirstFrameReady = false;
        isdone = false;
    }

    public static void QuitTheater()
    {
        b_FirstFrameReady = true;
        // Sets the state directly without a tween, unlike the other transitions.
        m_theaterState = TheaterState.Entry;
    }


   public TheaterState GetTheaterState()
    {
        return m_theaterState;
    }

   public void SetTheaterTexture() {
		// Once a non-null video texture has been set, isdone stops further assignment; until then
		// this retries on each Update while a video is playing.
		if (SingletonMono<LorsaNex.LorsaNexManager>.Instance != null && !isdone) {
			if(LorsaNex.LorsaNexManager.PLAYING){
				if (LorsaNex.LorsaNexManager.movieCtrl.GetVideoTexture () != null) {
					m_theaterLeft.mainTexture = LorsaNex.LorsaNexManager.movieCtrl.GetVideoTexture ();
					m_theaterRight.mainTexture = LorsaNex.LorsaNexManager.movieCtrl.GetVideoTexture ();
					isdone = true;
						Debug.Log ("SetTheaterTexture has done");
				} else {
					return;
				}
                
                
			}
				
		} else {
			return;
		}
        
	}
		
	
    private void InitTheaterState()
    {
        // DOKill(true) completes any running tweens before removing them, then both values are
        // forced back to 0 so the screen starts unlit.
        m_theaterRight.DOKill(true);
        m_theaterLeft.DOKill(true);
        
        m_theaterLeft.SetFloat("_LerpTex", 0.0f);
        m_theaterRight.SetFloat("_LerpTex", 0.0f);
        isdone = false;
    }

    void Awake()
    {
        m_theaterLeft = m_cinemaLeft.GetComponent<MeshRenderer>().material;
        m_theaterRight = m_cimaRight.GetComponent<MeshRenderer>().material;

        if (PlatformManager.instance.Config().NeedFeatureCinemaVideoPlayingLight())
        {
            m_theaterLeft.EnableKeyword("_VIDEOPLAYINGLIGHT_ON");
            m_theaterRight.EnableKeyword("_VIDEOPLAYINGLIGHT_ON");
        }
        else
        {
            m_theaterLeft.EnableKeyword("_VIDEOPLAYINGLIGHT_OFF");
            m_theaterRight.EnableKeyword("_VIDEOPLAYINGLIGHT_OFF");
        }

    }

    void OnEnable()
    {
        isshow = true;
        isdone = false;
        // If the first frame was already reported, the value jumps straight to 0.5. OnDisable
        // reset the state to Entry, so TheaterLightHalfOn sees a change and restarts the 10-second
        // timer.
        if (!b_FirstFrameReady)
        {
            m_theaterLeft.SetFloat("_LerpTex", 0.5f);
            m_theaterRight.SetFloat("_LerpTex", 0.5f);

            TheaterLightHalfOn();
        }
        else
        {
            InitTheaterState();
        }



    }
    void Update()
    {
        if (PlatformManager.instance.Config().NeedFeatureCinemaVideoPlayingLight())
        {
            SetTheaterTexture();
        }
    }

    private void FixedUpdate()
    {
        if (b_CanChangeToLightOff)
        {
            // Inside FixedUpdate, Time.deltaTime gives the fixed timestep, so this adds seconds
            // per physics step; after more than 10 s it switches to Immerse and stops counting.
            m_timePass += Time.deltaTime;
            if(m_timePass > 10.0f)
            {
                TheaterLightOff();
                b_CanChangeToLightOff = false;
            }
        }
    }

    void OnDisable()
    {
        isshow = false;
        isdone = false;
        // Resetting to Entry here means that, after the next enable, any requested non-Entry state
        // counts as a change and is tweened.
        m_theaterState = TheaterState.Entry;
    }
}
