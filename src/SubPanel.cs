/*
 * Generic sub-panel with a title and one VR back button whose click calls OnBack if a listener is
 * set. The click handler is registered in Awake, so YKButton must already be assigned by then.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;

public class SubPanel : MonoBehaviour
{
    public VRInteractiveItem YKButton;

    public Text txtTitle;
    public Action OnBack;

    private void Awake()
    {
        YKButton.OnClick += OnBackClick;
    }

    void OnBackClick()
    {
        if (OnBack != null)
        {
            OnBack();
        }
    }

    public void SetTitle(string title)
    {
        txtTitle.text = title;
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
