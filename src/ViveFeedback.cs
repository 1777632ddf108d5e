/*
 * Hooks a button found by the name "BtnFeedBack" to open a feedback page in the system browser.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViveFeedback : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // GameObject.Find returns null when no active object has that name, so this line then
        // throws.
        GameObject.Find("BtnFeedBack").GetComponent<Button>().onClick.AddListener(OnFeedBack);
	}

    private void OnFeedBack()
    {
        Application.OpenURL("http://shang.qq.com/wpa/qunwpa?idkey=YOUR_QQ_GROUP_IDKEY");
    }
	
	// Update is called once per frame
	void Update () {


    }
}
