/*
 * Drives the trailer panel of a live preview: on wake it finds the MainPanel/Poster image and the
 * count-down and info sub-panels, hides the poster and forwards main-panel clicks to
 * MainBtnClickCallback. updateImg swaps in a new poster sprite and shows it, while Show and Hide
 * switch this panel and the shared Enviroment object together.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using VRStandardAssets.Utils;
using UnityEngine.UI;
using System;

public class LivePreviewTrailerPanel : MonoBehaviour
{
    private GameObject _posterImgObj;
    public VRInteractiveItem MainPanelBtn;
    public Action MainBtnClickCallback;
    private List<GameObject> _visualContents;

    private LivePreviewCountDownPanel  _countDownPanel;
    private LivePreviewInfoPanel       _infoPanel;

    void Awake()
    {
        _posterImgObj = transform.Find("MainPanel/Poster").gameObject;

        _countDownPanel = gameObject.GetComponentInChildren<LivePreviewCountDownPanel>();
        _infoPanel = gameObject.GetComponentInChildren<LivePreviewInfoPanel>();

        _visualContents = new List<GameObject>();
        _visualContents.Add(_posterImgObj);

        // MainPanelBtn must be set before Awake runs, otherwise this subscription throws.
        MainPanelBtn.OnClick += OnMainPanelBtnClicked;

        setPanelContentVisible(false);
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
    /// Relies on Awake having run, since _posterImgObj is only set there.
    /// </summary>
    public void updateImg(Texture2D tex)
    {
        var img = _posterImgObj.GetComponent<Image>();
        // The new sprite reuses the current sprite's textureRect with a centred pivot. An existing
        // sprite is therefore required, and tex must cover that rect; a 512 by 256 rect, for
        // example, needs a texture at least that large.
        Sprite sp = Sprite.Create(tex, img.sprite.textureRect, new Vector2(0.5f, 0.5f));
        img.sprite = sp;
        _posterImgObj.SetActive(true);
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

    #region 点击事件回调处理
    private void OnMainPanelBtnClicked()
    {
        if (MainBtnClickCallback != null)
        {
            MainBtnClickCallback();
        }
    }
    #endregion
}
