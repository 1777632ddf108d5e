using UnityEngine;
using YTapping;



public class TestKeyBoard : MonoBehaviour
{


    public YTextInput inputText;

	// Use this for initialization
	void Start ()
	{
        // FindObjectOfType returns null when no active YKeyboard is in the scene.
        YKeyManager.Instance.RegisterKeyBoard(GameObject.FindObjectOfType<YKeyboard>());
	}
	
	// Update is called once per frame
	void Update ()
	{

	}


}
