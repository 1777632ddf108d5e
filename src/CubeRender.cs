/*
 * At start, including in edit mode, rewrites the mesh UVs so vertices 0 to 23 each take a corner
 * of one cell in a texture split into three columns and two rows; any further vertices get (0,0),
 * and a mesh with fewer than 24 vertices makes the indexing throw.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CubeRender : MonoBehaviour{

	void Start ()
	{
        Mesh mesh = transform.GetComponent<MeshFilter>().mesh;
		Vector2[] uvs=mesh.uv;
		
		for(int i=0;i<uvs.Length;i++)
		{
			uvs[i]=Vector2.zero;
		}
		
		// These margins keep each corner just inside its cell, e.g. vertex 3 gets (t1, 1-t2) near
		// the top-left corner.
		float t1=0.001650165f;
		float t2=0.0024752475f;

		uvs[3]=new Vector2(t1,1-t2);
		uvs[2]=new Vector2(0.33333334f-t1,1-t2);
		uvs[1]=new Vector2(t1,0.5f+t2);
		uvs[0]=new Vector2(0.33333334f-t1,0.5f+t2);
		uvs[4]=new Vector2(0.6666667f+t1,1-t2);
		uvs[8]=new Vector2(1-t1,1-t2);
		uvs[5]=new Vector2(0.6666667f+t1,0.5f+t2);
		uvs[9]=new Vector2(1-t1,0.5f+t2);
		uvs[10]=new Vector2(0.33333334f+t1,1-t2);
		uvs[11]=new Vector2(0.6666667f-t1,1-t2);
		uvs[6]=new Vector2(0.33333334f+t1,0.5f+t2);
		uvs[7]=new Vector2(0.6666667f-t1,0.5f+t2);
		uvs[15]=new Vector2(t1,0.5f-t2);
		uvs[14]=new Vector2(0.33333334f-t1,0.5f-t2);
		uvs[12]=new Vector2(t1,t2);
		uvs[13]=new Vector2(0.33333334f-t1,t2);
		uvs[18]=new Vector2(0.33333334f+t1,0.5f-t2);
		uvs[17]=new Vector2(0.6666667f-t1,0.5f-t2);
		uvs[19]=new Vector2(0.33333334f+t1,t2);
		uvs[16]=new Vector2(0.6666667f-t1,t2);
		uvs[22]=new Vector2(0.6666667f+t1,0.5f-t2);
		uvs[21]=new Vector2(1-t1,0.5f-t2);
		uvs[20]=new Vector2(1-t1,t2);
		uvs[23]=new Vector2(0.6666667f+t1,t2);
		
		transform.GetComponent<MeshFilter>().mesh.uv=uvs;
	}
}
