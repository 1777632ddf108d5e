/*
 * Exposes the first logo component to awaken as a static Instance, never replaced by later copies,
 * and switches its game object's active state.
 */
using UnityEngine;
using WelriRex;

public class GalnetixLogo : MonoBehaviour
{
    private static GalnetixLogo _instance;

    public static GalnetixLogo Instance
    {
        get
        {
            return _instance;
        }
    }

    private void Awake()
    {
        if (_instance == null) _instance = this;
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
