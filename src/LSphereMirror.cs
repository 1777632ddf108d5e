/*
 * Remaps the mesh UVs at start. If the parent's name contains "LR", u goes to the left half.
 * Otherwise v goes to the upper half.
 */
using UnityEngine;

public class LSphereMirror : MonoBehaviour {
	// Use this for initialization
	void Start () {
		MirrorVideo();
	}
	void MirrorVideo() {
		Vector2 [] uv = transform.GetComponent<MeshFilter>().mesh.uv;
		if (transform.parent.name.Contains("LR")) { 
			for(int i=0;i<uv.Length;i++){
				uv[i] = new Vector2(uv[i].x/2,uv[i].y);
        	}
        } else {
			for(int i=0;i<uv.Length;i++){
				// For example, v = 0 maps to 0.5 and v = 1 maps to 1.0.
				uv[i] = new Vector2(uv[i].x,0.5f+uv[i].y/2);
			}
        }
        transform.GetComponent<MeshFilter>().mesh.uv = uv;
	}
}
