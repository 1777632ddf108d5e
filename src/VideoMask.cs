using UnityEngine;

/// <summary>
/// This component has no behaviour, so only its presence on a GameObject can matter.
/// </summary>
public class VideoMask : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
