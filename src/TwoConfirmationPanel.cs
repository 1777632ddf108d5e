/*
 * Implements a confirmation dialog with a text label and two VR buttons. Awake routes the cancel
 * and confirm button clicks to the OnCancle and OnConfirm actions and finds the label that
 * UpdateDisplayText writes to. Show and Hide only toggle the GameObject. The static ShowPanel
 * works without an instance: it sends a "POP_CONFIRM_TOAST" notification that carries the
 * callbacks and the text.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;
using VRStandardAssets.Utils;
using WelriRex;

public class TwoConfirmationPanel : MonoBehaviour
{


    private Text _text;
    public VRInteractiveItem BtnCancleDelete;
    public VRInteractiveItem BtnConfirmDelete;
    public Action OnCancleDeleteClick;
    public Action OnConfirmDeleteClick;
    public Action OnCancle;
    public Action OnConfirm;

    private void Awake()
    {
        BtnCancleDelete.OnClick += OnCancleClick;
        BtnConfirmDelete.OnClick += OnConfirmClick;
        // Takes the first Text found under this object, so UpdateDisplayText only works after
        // Awake has run.
        _text = gameObject.GetComponentInChildren<Text>();
    }

    void OnCancleClick()
    {
        if (OnCancle != null)
        {
            OnCancle();
        }
    }
    void OnConfirmClick()
    {
        if (OnConfirm != null)
        {
            OnConfirm();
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
    

    

    public void UpdateDisplayText(string text)
    {
        _text.text = text;
    }

    //弹出确认界面的静态方法
    //text:显示的字符
    //callback:确定取消按钮的回调方法
    //静态方法执行的结果是：注册发送了弹出确认框，回调方法挂到确定的按钮上了
    public static void ShowPanel(string text, Action onConfirmCallback, Action onCancelCallback = null)
    {
        // Without a confirm callback no notification is sent at all; the cancel callback may be
        // null.
        if(onConfirmCallback == null)
            return;
        ApplicationFacade.Instance.SendNotification("POP_CONFIRM_TOAST", new ConfirmToastMediatorMessageVO(onConfirmCallback, onCancelCallback, text));
    }
}
