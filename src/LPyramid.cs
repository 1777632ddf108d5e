/*
 * Rewrites the mesh UVs once at start. If the parent's name contains "UD", v is mapped from
 * 0.50416666 up to about 1.0. Otherwise u is halved onto the left half.
 */
using UnityEngine;

public class LPyramid : MonoBehaviour {
    void Start () {
        Vector2 [] uv = transform.GetComponent<MeshFilter>().mesh.uv;
		if (transform.parent.name.Contains("UD")) { 
			for(int i=0;i<uv.Length;i++){
				uv[i] = new Vector2(uv[i].x,0.50416666f+uv[i].y/2*0.9916667f);
			}
        } else {
			for(int i=0;i<uv.Length;i++){
				uv[i] = new Vector2(uv[i].x/2,uv[i].y);
        	}
        }
        transform.GetComponent<MeshFilter>().mesh.uv = uv;
    }
}
