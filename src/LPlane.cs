/*
 * At start, remaps mesh UVs to the upper texture half when the parent's name contains "UD", and
 * otherwise to the left half.
 */
using UnityEngine;

public class LPlane : MonoBehaviour{

	void Start ()
	{
		Vector2[] uvs=transform.GetComponent<MeshFilter>().mesh.uv;

		if(transform.parent.name.Contains("UD"))
		{
			for(int i=0;i<uvs.Length;i++)
			{
				uvs[i]=new Vector2(uvs[i].x,0.5f+uvs[i].y/2);
			}
		}
		else
		{
			for(int i=0;i<uvs.Length;i++)
			{
				uvs[i]=new Vector2(uvs[i].x/2,uvs[i].y);
			}
		}

		transform.GetComponent<MeshFilter>().mesh.uv=uvs;
	}
}
