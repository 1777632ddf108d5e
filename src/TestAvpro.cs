/*
 * Drives an AVPro MediaPlayer from five UI buttons, with the start button opening a fixed URL and
 * playing it; each frame Update copies the player's current texture onto the screen mesh's
 * material and shows playback time and state.
 */
using UnityEngine;
using RenderHeads.Media.AVProVideo;
using UnityEngine.UI;

public class TestAvpro : MonoBehaviour {
	public MediaPlayer mp;
	public GameObject screen;
	public Text txtCurpos;
	public Text txtPlaying;
	public Button btnPlay;
	public Button btnPause;
	public Button btnStop;
	public Button btnClose;
	public Button btnStart;
	private MeshRenderer render;
	private Texture	tex;

	private string url = "http://cdn.example/videos/out.mp4?auth_key=AUTH_KEY_PLACEHOLDER";

	void Start () {
		render=screen.GetComponent<MeshRenderer> ();
		btnPlay.onClick.AddListener(()=>{
			mp.Control.Play();
		});
		btnPause.onClick.AddListener(()=>{
			mp.Control.Pause();
		});
		btnStop.onClick.AddListener(()=>{
			mp.Control.Stop();
		});
		btnClose.onClick.AddListener(()=>{
			mp.Control.CloseVideo();
		});
		btnStart.onClick.AddListener(()=>{
			mp.OpenVideoFromFile(MediaPlayer.FileLocation.AbsolutePathOrURL,url,true);
		});
	}

	void Test(){
		mp.Control.Rewind ();
	}
	
	// Update is called once per frame
	void Update () {
		// The texture is assigned only once the player produces one, so the screen keeps its
		// existing material texture until then.
		if(mp != null && (tex=mp.TextureProducer.GetTexture())!=null){
			render.material.mainTexture=tex;
		}

		if (mp != null)
		{
			// Time is in milliseconds.
			txtCurpos.text="cur: "+mp.Control.GetCurrentTimeMs();
			txtPlaying.text="isplaying: "+mp.Control.IsPlaying();
		}

	}
}
