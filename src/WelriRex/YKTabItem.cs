/*
 * A tab button that forwards its VR click to the OnClick action and shows selection by scaling
 * itself.
 */
using System;
using UnityEngine;
using VRStandardAssets.Utils;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using DG.Tweening;
using UnityEngine.UI;


namespace WelriRex
{
    public class YKTabItem : YKUIParent
    {
        /// <summary> 按钮交互层 </summary>
        public VRInteractiveItem YKButton;

        /// <summary> 标题文字 </summary>
        public Text txtTitle;

        public Action OnClick;
        private const float SELECT_SCALE_FACTOR = 1.5f;

        private void Start()
        {
            // YKButton must be assigned in the inspector, because Start uses it without looking it
            // up.
            YKButton.OnClick += TabItem_OnClick;
        }

        public void SetTitle(string title)
        {
            txtTitle.text = title;
        }

        public void SetSelected()
        {
            // Selected tabs are scaled to 1.5 on every axis. SetUnselected returns them to 1, not
            // to any scale set in the scene.
            this.transform.localScale = Vector3.one * SELECT_SCALE_FACTOR;
        }

        public void SetUnselected()
        {
            this.transform.localScale = Vector3.one;
        }

        private void TabItem_OnClick()
        {
            if (OnClick != null)
            {
                OnClick();
            }
        }

    }
}
