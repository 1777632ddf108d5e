/*
 * Title bar shared by the history and local views. SwitchHistoryLocalRelativeButton shows either
 * the history back and clean buttons or the local back button, and clicks are forwarded to OnBack
 * or OnClean when those callbacks are set.
 */
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using System;

public class SubLocalHistoryPanel : MonoBehaviour
{
    public GameObject historyBack;
    public GameObject historyClean;
    public GameObject localBack;

    public VRInteractiveItem BtnHistoryBack;

    public VRInteractiveItem BtnHistoryClean;
    public VRInteractiveItem BtnLocalBack;

    public Text txtTitle;
    public Action OnHistoryBackClick;
    public Action OnHistoryCleanClick;
    public Action OnLocalBackClick;

    public Action OnBack;
    public Action OnClean;

    private void Awake()
    {
        BtnHistoryBack.OnClick += OnBackClick;
        // Both back buttons raise the same OnBack callback, so a listener cannot tell history from
        // local by the event alone.
        BtnLocalBack.OnClick += OnBackClick;
        BtnHistoryClean.OnClick += OnCleanClick;
    }

    private void OnBackClick()
    {
        if (OnBack != null)
        {
            OnBack();
        }
    }

    private void OnCleanClick()
    {
        if (OnClean != null)
        {
            OnClean();
        }
    }

    public void SetTitle(string title)
    {
        txtTitle.text = title;
    }

    public void SwitchHistoryLocalRelativeButton(int showType)
    {
        // 1 selects the history buttons and 2 the local one. Any other value leaves the visibility
        // as it was.
        if(showType == 1)
        {
            //历史 
            historyBack.SetActive(true);
            historyClean.SetActive(true);
            localBack.SetActive(false);
        }
        

        if (showType == 2)
        {
            //本地

            historyBack.SetActive(false);
            historyClean.SetActive(false);
            localBack.SetActive(true);
        }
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
