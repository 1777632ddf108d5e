/*
 * Remaps the mesh UVs at start. If the parent's name contains "UD", v is scaled so that v = 1
 * lands near 0.4958. Otherwise u goes to the right half.
 */
using UnityEngine;

public class RPyramid : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Vector2 [] uv = transform.GetComponent<MeshFilter>().mesh.uv;
		if (transform.parent.name.Contains("UD")) { 
			for(int i=0;i<uv.Length;i++){
				uv[i] = new Vector2(uv[i].x,uv[i].y/2*0.9916667f);
			}
        } else {
			for(int i=0;i<uv.Length;i++){
				uv[i] = new Vector2(0.5f+uv[i].x/2,uv[i].y);
			}
        }
        transform.GetComponent<MeshFilter>().mesh.uv = uv;
	}
}
