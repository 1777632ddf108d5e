/*
 * Fades the view of every camera carrying this component by drawing a full-screen quad in
 * OnPostRender while isFading is set, tinted with a shared material color that DOTween animates.
 * Static entry points find all instances and start the same fade on each, but give the completion
 * callback to the first one found, so it runs once; with no instances it never runs. The wipe
 * modes darken or whiten the screen, swap which of the light and dark scene groups found in Awake
 * is active, invoke the callback, then fade back. The callback therefore fires while the screen is
 * covered, before the second tween starts.
 */
using UnityEngine;
using System;
using System.Collections;
using DG.Tweening;

public class GalnetixScreenFadeOut : MonoBehaviour
{
	/// <summary>
	/// Awake overwrites both arrays with one-element arrays, so values set in the inspector do not
	/// survive.
	/// </summary>
	public GameObject[] scene_Light;
	public GameObject[] scene_Dark;
	private Material _fademat = null;
	/// <summary>
	/// Picks the midpoint color and whether scene groups swap: every mode but Black2Black swaps,
	/// and Black2White swaps in the opposite direction.
	/// </summary>
	public enum WipeMode
	{
		White2Black,
		White2White,
		Black2Black,
		Black2White
	}

	public static void FadeWhite2Black(Action callback)
	{
		FadeStatic(WipeMode.White2Black, callback);
	}

	public static void FadeBlack2White(Action callback)
	{
		FadeStatic(WipeMode.Black2White, callback);
	}

	public static void FadeBlack2Black(Action callback)
	{
		FadeStatic(WipeMode.Black2Black, callback);
	}

	public static void FadeOutToBlack(float duration = 0.5f, Action callback = null)
	{
		FadeOutStatic(duration, callback);
	}

	public static void FadeInFromBlack(float duration = 0.5f, Action callback = null)
	{
		FadeInStatic(duration, callback);
	}

	/// <summary>
	/// Hidden means the light group is off and the dark group is on, on every instance.
	/// </summary>
	public static void HideMainScene()
	{
		GalnetixScreenFadeOut[] cameraList = GameObject.FindObjectsOfType<GalnetixScreenFadeOut>();
		foreach (GalnetixScreenFadeOut camera in cameraList)
		{
			camera.hideMainScene();
		}
	}

	public static void ShowMainScene()
	{
		GalnetixScreenFadeOut[] cameraList = GameObject.FindObjectsOfType<GalnetixScreenFadeOut>();
		foreach (GalnetixScreenFadeOut camera in cameraList)
		{
			camera.showMainScene();
		}
	}

	static void FadeOutStatic(float duration, Action callback)
	{
		var cameraList = FindObjectsOfType<GalnetixScreenFadeOut>();
		bool first = true;
		foreach (var camera in cameraList)
		{
			if (first)
			{
				camera.FadeOutSingle(duration, callback);
				first = false;
			}
			else
			{
				camera.FadeOutSingle(duration, null);

			}
		}
	}

	static void FadeInStatic(float duration, Action callback)
	{
		var cameraList = FindObjectsOfType<GalnetixScreenFadeOut>();
		bool first = true;
		foreach (var camera in cameraList)
		{
			if (first)
			{
				camera.FadeInSingle(duration, callback);
				first = false;
			}
			else
			{
				camera.FadeInSingle(duration, null);
			}
		}
	}

    /// <summary>
    /// Snaps the material to transparent white, then eases to opaque black. isFading stays set
    /// here, so the black overlay keeps drawing until FadeInSingle's completion clears it.
    /// </summary>
    public void FadeOutSingle(float duration, Action callback = null)
    {
        isFading = true;
        Color startColor = new Color(1, 1, 1, 0);
        fadeMaterial.color = startColor;
        Color endColor = new Color(0, 0, 0, 0);
        
        var tween = fadeMaterial.DOColor(Color.black, duration).SetEase(Ease.OutCubic)
        .OnComplete(() =>
        {
            if (callback != null) {
                callback();
            }
        });
    }

    /// <summary>
    /// Starts from opaque black and fades linearly to transparent black. isFading is cleared after
    /// the callback, so the overlay stops drawing only once it is fully clear.
    /// </summary>
    public void FadeInSingle(float duration, Action callback = null)
    {
        isFading = true;
        Color startColor = new Color(1, 1, 1, 0);
        fadeMaterial.color = Color.black; ;

        Color endColor = new Color(0, 0, 0, 0);

        var tween = fadeMaterial.DOColor(endColor, duration).SetEase(Ease.Linear)
        .OnComplete(() =>
        {
            if (callback != null)
            {
                callback();
            }

            isFading = false;

        });
    }

    static void FadeStatic(WipeMode wipeMode, Action callback)
	{
		var cameraList = FindObjectsOfType<GalnetixScreenFadeOut>();
		bool first = true;
		foreach (var camera in cameraList)
		{
			if (first)
			{
				camera.FadeOut(wipeMode, callback);
				first = false;
			}
			else
			{
				camera.FadeOut(wipeMode);
			}
		}

        // Input is blocked with an argument of 3 after all fades have started, whatever the mode.
        SingletonMono<VRBlock>.Instance.blockInput(3);
    }

        /// <summary>
        /// Lazily creates one material per instance from the named shader; the single fades, the
        /// wipe fades, the coroutine and OnPostRender all share it.
        /// </summary>
        Material fadeMaterial
    {
        get{
            if (_fademat == null)
            {
                _fademat = new Material(Shader.Find("Oculus/Unlit Transparent Color"));
            }

            return _fademat;}
    }

    private bool isFading;

    /// <summary>
    /// fadeTime and fadeColor drive only the coroutine FadeOut(), not the DOTween fades.
    /// </summary>
    public float fadeTime = 1.0f;
    public Color fadeColor = new Color(0.1f, 0.1f, 0.1f, 1.0f);
    private YieldInstruction fadeInstruction = new WaitForEndOfFrame();


	private bool t = true;

	void Awake()
	{
		scene_Light = new GameObject[1];
		// Both paths must name active objects when Awake runs, since GameObject.Find returns null
		// otherwise and the scene-switching loops call SetActive on every element.
		GameObject scene1 = GameObject.Find ("Scenes/Scene_Light");
		scene_Light.SetValue (scene1, 0);
		scene_Dark = new GameObject[1];
		GameObject scene2 = GameObject.Find ("Scenes/Scene_Dark");
		scene_Dark.SetValue (scene2,0);
	}



	protected void OnDestroy()
	{
		// Reading fadeMaterial creates the material if it was never made, so this check does not
		// skip the Destroy.
		if (fadeMaterial != null)
		{
			Destroy(fadeMaterial);
		}
	}
    /// <summary>
    /// In every mode but White2White the color starts and ends transparent. White2White's second
    /// tween targets the same opaque white, so the screen holds white for another duration, then
    /// isFading clears and the overlay disappears at once.
    /// </summary>
    void FadeOut(Material mat,float duration,GameObject[] startScene,GameObject[] endScene,WipeMode wipeMode, Action callback = null)
    {
        if (wipeMode == WipeMode.White2Black)
        {
            isFading = true;
            Color startColor = new Color(1, 1, 1, 0);
            mat.color = startColor;
            Color endColor = new Color(0, 0, 0, 0);
            
            var tween = mat.DOColor(Color.black, duration).SetEase(Ease.OutCubic)
            .OnComplete(() =>
            {
                ChangeScenes(startScene, endScene);
                if (callback != null)
                {
                    callback();
                }

                    //tween2
                    mat.DOColor(endColor, duration).SetEase(Ease.InCubic)
                    .OnComplete(() =>
                    {
                        isFading = false;
                    });

                });
        }
        else if (wipeMode == WipeMode.Black2White)
        {
            isFading = true;
            Color startColor = new Color(0, 0, 0, 0);
            mat.color = startColor;
            Color endColor = new Color(1, 1, 1, 0);
            
            var tween = mat.DOColor(Color.black, duration).SetEase(Ease.OutCubic).OnComplete(()=>
            {
                // Swaps in reverse: the dark group is switched off and the light group on.
                ChangeScenes(endScene, startScene);
                if (callback != null)
                {
                    callback();
                }
                    mat.DOColor(endColor, duration).SetEase(Ease.InCubic)
                        .OnComplete(() =>
                        {
                            isFading = false;
                        });
                });
        }
        else if (wipeMode == WipeMode.White2White)
        {
            isFading = true;
            Color startColor = new Color(1, 1, 1, 0);
            mat.color = startColor;
            Color endColor = new Color(1, 1, 1, 1);
            
            var tween = mat.DOColor(endColor, duration)
            .OnComplete(() =>
            {
                ChangeScenes(startScene, endScene);
                if (callback != null)
                {
                    callback();
                }
                mat.DOColor(endColor,duration).OnComplete(()=>
                {
                    isFading = false;
                });
            });
        }
        else if (wipeMode == WipeMode.Black2Black)
        {
            // DOComplete finishes any tweens still running on mat before this fade sets its start
            // color.
            mat.DOComplete();
            isFading = true;
            Color startColor = new Color(0, 0, 0, 0);
            mat.color = startColor;
            Color endColor = new Color(0, 0, 0, 0);
            
            // No scene swap here: the screen goes to opaque black and back to clear.
            var tween = mat.DOColor(Color.black, duration)
            .OnComplete(() =>
            {
                if (callback != null)
                {
                    callback();
                }
                    mat.DOColor(endColor, duration)
                    .OnComplete(() =>
                    {
                        isFading = false;
                    });
            });
        }
    }

    public void FadeOut(WipeMode wipeMode, Action callback = null)
    {
        // Wipe fades take 0.5 s per half and always treat scene_Light as the start group and
        // scene_Dark as the end group.
        FadeOut(fadeMaterial, 0.5f, scene_Light, scene_Dark, wipeMode, callback);
    }

    /// <summary>
    /// Alpha ramps as elapsed/fadeTime, for example 0.25 s into a 1 s fade gives 0.25. With
    /// fadeTime 0 the loop is skipped and alpha stays 0, so isFading is cleared and nothing stays on
    /// screen; otherwise the opaque overlay keeps drawing until a later fade clears it.
    /// </summary>
    public IEnumerator FadeOut()
    {
        float elapsedTime = 0.0f;

        fadeMaterial.color = new Color(1,1,1,0);

        Color color = fadeColor;

        isFading = true;

        while (elapsedTime < fadeTime)
        {
            yield return fadeInstruction;
            elapsedTime += Time.deltaTime;
            color.a = Mathf.Clamp01(elapsedTime / fadeTime);
            fadeMaterial.color = color;
        }

        isFading = fadeMaterial.color.a > 0f;
    }

    /// <summary>
    /// Disables scene1's objects before enabling scene2's, so an object listed in both ends up
    /// active.
    /// </summary>
    private void ChangeScenes(GameObject[] scene1, GameObject[] scene2)
    {
        foreach (GameObject g in scene1)
        {
            g.SetActive(false);
        }

        foreach (GameObject g in scene2)
        {
            g.SetActive(true);

        }
    }

    private void hideMainScene()
    {
        foreach (GameObject g in scene_Light)
        {
            g.SetActive(false);
        }

        foreach (GameObject g in scene_Dark)
        {
            g.SetActive(true);
        }
    }

    private void showMainScene()
    {
        foreach (GameObject g in scene_Light)
        {
            g.SetActive(true);
        }

        foreach (GameObject g in scene_Dark)
        {
            g.SetActive(false);
        }
    }


    /// <summary>
    /// Runs after this camera renders. LoadOrtho maps 0..1 to the viewport, so the quad covers the
    /// whole view in the material's current color.
    /// </summary>
    protected void OnPostRender()
    {
        if (isFading)
        {
            fadeMaterial.SetPass(0);
            GL.PushMatrix();
            GL.LoadOrtho();
            GL.Color(fadeMaterial.color);
            GL.Begin(GL.QUADS);
            GL.Vertex3(0f, 0f, -12f);
            GL.Vertex3(0f, 1f, -12f);
            GL.Vertex3(1f, 1f, -12f);
            GL.Vertex3(1f, 0f, -12f);
            GL.End();
            GL.PopMatrix();
        }
    }
}
