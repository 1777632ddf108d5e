/*
 * Starts panel resource setup, then a coroutine waits frame by frame until PanelResQueMgr is
 * unused or its resources are ready, before adding GalnetixApp.
 */
using UnityEngine;
using System.Collections;

public class GalnetixStarter : MonoBehaviour {
	
	void Start ()
    {
        SingletonMono<PanelResQueMgr>.Instance.startInit();
        AsyncTask.StartCoroutineEx(GoToNextScene());
    }
	
	void Update ()
    {
	
	}
    IEnumerator GoToNextScene()
    {
        while(SingletonMono<PanelResQueMgr>.Instance.used && SingletonMono<PanelResQueMgr>.Instance.resInited==false)
        {
            yield return null;
        }
        gameObject.AddComponent<GalnetixApp>();
    }
}
