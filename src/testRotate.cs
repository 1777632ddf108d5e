using UnityEngine;

public class testRotate : MonoBehaviour
{
	private Transform thisTransform;
	public Vector3 rotateSpeeds = new Vector3(50,0,0);
	// Use this for initialization
	void Awake()
	{
		thisTransform = gameObject.transform;
	}
	
	// Update is called once per frame
	void Update()
	{
		// Degrees per second on each axis. At 50 fps, 50 * 0.02 gives 1 degree per frame.
		thisTransform.Rotate(rotateSpeeds * Time.smoothDeltaTime);
	}
}
