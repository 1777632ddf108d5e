/*
 * Gives each YKey below this object, inactive ones included, one Gazeable set to blue loading,
 * removing its old ones first; Awake does this at runtime, the context-menu method in the editor.
 */
using UnityEngine;
using YTapping;
using YKActionType;

public class AddGazeType : MonoBehaviour {
	void Awake(){
		YKey[] keys = GetComponentsInChildren<YKey> (true);
		foreach (YKey k in keys) {
			Gazeable[] gazes=k.gameObject.GetComponents<Gazeable>();
			foreach(Gazeable g in gazes){
				// Deferred until the frame ends.
				Destroy (g);
			}
			Gazeable gaze = k.gameObject.AddComponent<Gazeable> ();
			gaze.SetLoadingType (Gazeable.LoadingType.LoadingBlue);
		}
	}

	[ContextMenu("addGazeType")]
	void AddComs () {
		YKey[] keys = GetComponentsInChildren<YKey> (true);
		foreach (YKey k in keys) {
			Gazeable[] gazes=k.gameObject.GetComponents<Gazeable>();
			foreach(Gazeable g in gazes){
				// Edit mode forbids deferred Destroy, hence DestroyImmediate.
				DestroyImmediate (g);
			}
			Gazeable gaze = k.gameObject.AddComponent<Gazeable> ();
			gaze.SetLoadingType (Gazeable.LoadingType.LoadingBlue);
		}
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
