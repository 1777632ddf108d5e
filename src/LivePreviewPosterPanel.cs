/*
 * Drives the poster panel of a live preview: on wake it finds the poster image, count-down panel
 * and info panel beneath it, hides the poster and routes exit-button clicks to OnExitCallback.
 * Callers reach the sub-panels through the getters, push a poster texture with updateImg, and
 * switch the panel together with the shared Enviroment object through Show and Hide.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using UnityEngine.SceneManagement;
using VRStandardAssets.Utils;

public class LivePreviewPosterPanel : MonoBehaviour
{
    public VRInteractiveItem ExitBtn;
    private GameObject _posterImgObj; 

    public Action OnExitCallback;

    private List<GameObject> _visualContents;

    private  LivePreviewCountDownPanel _countDownPanel;
    private LivePreviewInfoPanel       _infoPanel;

    void Awake()
    {

        _posterImgObj   = transform.Find("InfoPanel/PosterImg").gameObject;

        // GetComponentInChildren skips inactive children by default, so a sub-panel that is
        // inactive when Awake runs leaves this field null.
        _countDownPanel = gameObject.GetComponentInChildren<LivePreviewCountDownPanel>();
        _infoPanel = gameObject.GetComponentInChildren<LivePreviewInfoPanel>();

        _visualContents = new List<GameObject>();
        _visualContents.Add(_posterImgObj);

        // The poster stays hidden until updateImg supplies a texture.
        setPanelContentVisible(false);
        // ExitBtn must be set before Awake runs, otherwise this subscription throws.
        ExitBtn.OnClick += OnExitButtonClicked;
    }

    public LivePreviewCountDownPanel getCountDownPanel()
    {
        return _countDownPanel;
    }

    public LivePreviewInfoPanel getInfoPanel()
    {
        return this._infoPanel;
    }

    /// <summary>
    /// Relies on Awake having run, which needs the object to have been active at least once,
    /// because _posterImgObj is only set there.
    /// </summary>
    public void updateImg(Texture2D tex)
    {
        var rawImg = _posterImgObj.GetComponent<RawImage>();

        rawImg.texture = tex;
        _posterImgObj.SetActive(true);
    }

    private void OnExitButtonClicked()
    {
        if( null != OnExitCallback )
        {
            OnExitCallback();
        }
    }

    public void Show()
    {
        //展示全景画面
        transform.parent.parent.Find("Enviroment").gameObject.SetActive(true);
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        //隐藏全景画面
        transform.parent.parent.Find("Enviroment").gameObject.SetActive(false);
        gameObject.SetActive(false);
    }



    private void setPanelContentVisible(bool isVisible)
    {
        foreach (GameObject visualContent in _visualContents)
        {
            visualContent.SetActive(isVisible);
        }
    }
}
