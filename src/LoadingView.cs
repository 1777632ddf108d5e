using UnityEngine;

/// <summary>
/// The loading view over the player: the loading sign for the play type while a video opens, the
/// two network-error notes when it does not get ready, and the slow-network note while it buffers.
/// Built once from its prefab.
/// </summary>
public class LoadingView : MonoBehaviour
{
    /// <summary>
    /// The loading sign for each play type (0 free, 1 paid, 2 the other paid kind), by index.
    /// </summary>
    public GameObject[] loadingTypes;
    public GameObject netError;
    public GameObject netErrorSecond;
    public GameObject netSpeek;

    private static LoadingView _instance;

    private static LoadingView Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = (GameObject)Instantiate(Resources.Load("UI/LoadingView"));
                _instance = go.GetComponent<LoadingView>();
                _instance.HideAll();
            }
            return _instance;
        }
    }

    public static void ShowLoadingView(int playType = 0)
    {
        Instance.HideAll();
        Instance.gameObject.SetActive(true);
        Instance.loadingTypes[playType].SetActive(true);
    }

    public static void ShowNetError()
    {
        Instance.gameObject.SetActive(true);
        Instance.netErrorSecond.SetActive(false);
        Instance.netError.SetActive(true);
    }

    public static void ShowNetErrorSecond()
    {
        Instance.gameObject.SetActive(true);
        Instance.netError.SetActive(false);
        Instance.netErrorSecond.SetActive(true);
    }

    public static void ShowNetSpeekTrue()
    {
        Instance.gameObject.SetActive(true);
        Instance.netSpeek.SetActive(true);
    }

    public static void ShowNetSpeekFalse()
    {
        Instance.netSpeek.SetActive(false);
    }

    public static void Hidden()
    {
        Instance.HideAll();
        Instance.gameObject.SetActive(false);
    }

    void HideAll()
    {
        foreach (GameObject type in loadingTypes)
        {
            type.SetActive(false);
        }
        netError.SetActive(false);
        netErrorSecond.SetActive(false);
        netSpeek.SetActive(false);
    }
}
