using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Also runs in edit mode, resizing inactive child labels too.
/// </summary>
[ExecuteInEditMode]
public class ChangeTextToBestFit : MonoBehaviour {
	void Awake(){
		Text[] txts = GetComponentsInChildren<Text> (true);
		foreach(Text t in txts){
			t.fontSize=30;
		}
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
