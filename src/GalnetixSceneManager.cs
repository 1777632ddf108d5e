/*
 * Switches between a lit home scene and a dark playback scene by toggling child objects that Start
 * finds once under the Scenes root, so the other methods need Start to have run. It also pauses or
 * resumes background music when the platform config enables it, loads a panorama texture onto a
 * background sphere, and changes the cinema objects for single- or multi-eye rendering.
 */
using UnityEngine;
public class GalnetixSceneManager : SingletonMono<GalnetixSceneManager> {

	private GameObject gameObjectHome;
	private GameObject gameObjectDarkScene ;
	private GameObject gameObjectVideoMask;
	private GameObject gameObjectMovie;
	private GameObject gameObjectPointLight;
	private GameObject gameObjectLeftCinema;
	private GameObject gameObjectRightCinema;

	private GameObject gameObjectBackgroundUD;
	private MeshRenderer gameObjectLsphere;

	void Start ()
	{ 
		// Each lookup must succeed: a missing Scenes object or child path throws here and leaves
		// the later fields null.
		GameObject obj = GameObject.Find("Scenes"); 
		gameObjectVideoMask =obj.transform.Find("Scene_Dark/VideoPlay/VideoMask").gameObject;
		gameObjectMovie =obj.transform.Find("Scene_Dark/cinema").gameObject;
		gameObjectDarkScene =obj.transform.Find("Scene_Dark").gameObject;
		gameObjectHome=obj.transform.Find("Scene_Light").gameObject;
		gameObjectPointLight=obj.transform.Find("Scene_Dark/Point light").gameObject;
		gameObjectLeftCinema=obj.transform.Find("Scene_Dark/cinema/cinemaleft").gameObject;
		gameObjectRightCinema=obj.transform.Find("Scene_Dark/cinema/cinemaright").gameObject;
		gameObjectBackgroundUD = obj.transform.Find("Scene_Dark/BackGroundUD").gameObject;
		gameObjectLsphere = obj.transform.Find("Scene_Dark/BackGroundUD/Lsphere").gameObject.GetComponent<MeshRenderer>();
	}

	public void ShowHomeScene()
    {
        // Music plays only on the home scene and pauses in the dark scenes; both steps are skipped
        // when the config lacks the BGM feature.
        if (PlatformManager.instance.Config().NeedFeatureBgm())
            BGMSwitchPanel.Instance.play();
        gameObjectDarkScene.SetActive (false);
		gameObjectHome.SetActive (true);
	}

	public void ShowMovieScene()
	{
        if (PlatformManager.instance.Config().NeedFeatureBgm())
            BGMSwitchPanel.Instance.pause();
        gameObjectHome.SetActive (false);
		gameObjectDarkScene.SetActive (true);
		gameObjectMovie.SetActive (true);
		gameObjectPointLight.SetActive (false);
		gameObjectVideoMask.SetActive (false);
	}
	public void HideDarkScene()
	{
		gameObjectDarkScene.SetActive (false);
	}
	public void ShowVideo360Scene()
	{
        if (PlatformManager.instance.Config().NeedFeatureBgm())
            BGMSwitchPanel.Instance.pause();
        // Sets the same objects as ShowLiveNoVideoScene; unlike ShowMovieScene, the cinema stays
        // hidden.
        gameObjectHome.SetActive (false);
		gameObjectDarkScene.SetActive (true);
		gameObjectMovie.SetActive (false);
		gameObjectPointLight.SetActive (false);
		gameObjectVideoMask.SetActive (false);
	}
    public void ShowLiveNoVideoScene()
    {
        if (PlatformManager.instance.Config().NeedFeatureBgm())
            BGMSwitchPanel.Instance.pause();
        gameObjectHome.SetActive(false);
        gameObjectDarkScene.SetActive(true);
        gameObjectMovie.SetActive(false);
        gameObjectPointLight.SetActive(false);
        gameObjectVideoMask.SetActive(false);
    }
	private void ShowLivesPanorama3DBackground()
	{
		gameObjectBackgroundUD.SetActive(true);
	}
	public void HideLivesPanorama3DBackground()
	{
		gameObjectBackgroundUD.SetActive(false);
	}

	public void LoadLivesPanorama3DBackground(ContentItemVO liveHouseContent)
	{
		// An empty background path leaves the sphere hidden and its texture untouched.
		if (string.IsNullOrEmpty(liveHouseContent.panoramaBackground)) {
			return;
		}

		ShowLivesPanorama3DBackground();
		// The sphere is shown before the image arrives. The callback destroys the old texture
		// before assigning the new one so replaced textures are freed, and through sharedMaterial
		// the change reaches every renderer using that material.
		SingletonMono<GalnetixImageCacheManager>.Instance.LoadImageTextureFromCache (liveHouseContent.panoramaBackground, 0, delegate(Texture2D tex, int requestId) {
			if(gameObjectLsphere != null && gameObjectLsphere.sharedMaterial.mainTexture != null)
			{
				UnityEngine.Object.Destroy(gameObjectLsphere.sharedMaterial.mainTexture);
			}
			if(gameObjectLsphere != null)
			{
				gameObjectLsphere.sharedMaterial.mainTexture = tex;
			}
			Debug.LogWarning("LoadLivesPanorama3DBackground End");
		});
	}

	public void SetSingleEyeMode()
	{
		// Single-eye mode puts the left cinema on the Default layer and hides the right one;
		// SetMultiEyeMode restores the Left layer and shows it.
		gameObjectLeftCinema.layer = LayerMask.NameToLayer ("Default");
		gameObjectRightCinema.SetActive (false);
	}

	public void SetMultiEyeMode()
	{
		gameObjectLeftCinema.layer = LayerMask.NameToLayer ("Left");
		gameObjectRightCinema.SetActive (true);
	}
}
