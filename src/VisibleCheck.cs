using UnityEngine;

public class VisibleCheck : MonoBehaviour {
	public bool isRendering = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}	

	void OnDisable() {
		// Being disabled counts as not rendering, even if the object was visible before.
		this.isRendering = false;
	}

	void OnBecameInvisible() {
		this.isRendering = false;
	}

	void OnBecameVisible() {
		this.isRendering = true;
	}

	/// <summary>
	/// This runs for each camera that renders the object, so the flag becomes true again every
	/// frame it is drawn.
	/// </summary>
	void OnWillRenderObject() {
		this.isRendering = true;
	}
}
