/*
 * A local-video format option that shows its format's name, reports a click with that format
 * through OnClick, and shows selection by disabling its YKVRButton.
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
    public class YKVideoFormatItem : YKUIParent
    {
        public GalnetixLocalVideosManager.FormatType itemType;

        public Text ItemName;
        public Image ItemBg;
        private VRInteractiveItem BtnItem;

        public YKVRButton ykvrButton;

        private Color SelectedTextColor = Color.white;

        private Color UnSelectedTextColor = new Color(1, 1, 1, 0.2f);

        private bool isSelected = false;

        public Action<GalnetixLocalVideosManager.FormatType> OnClick;

        public void SetItemType(GalnetixLocalVideosManager.FormatType type)
        {
            itemType = type;
            // The display name comes from GalnetixLocalVideosManager.Instance, which must exist
            // when this is called.
            ItemName.text = GalnetixLocalVideosManager.Instance.GetNameByFormatType(type);
        }

        private void Item_OnOver()
        {
        }
        private void Item_OnClick()
        {
            if (OnClick!=null)
            {
                // Passes itemType so that a handler shared by several items can tell which format
                // was clicked.
                OnClick(itemType);
            }
        }
        private void Item_OnOut()
        {
        }

        public void SetSelected()
        {
            // The isSelected flag turns repeated SetSelected or SetUnSelected calls into no-ops,
            // so the button is toggled only on a real change.
            if (isSelected)
            {
                return;
            }
            isSelected = true;
            ykvrButton.SetDisable();
        }

        public void SetUnSelected()
        {
            if (!isSelected)
            {
                return;
            }
            ykvrButton.SetEnable();
            isSelected = false;
        }

        void Start()
        {
            // The VR item is looked up on the same game object in Start, so these events are wired
            // only from Start onward.
            BtnItem = this.GetComponent<VRInteractiveItem>();
            BtnItem.OnClick += Item_OnClick;
            BtnItem.OnOver += Item_OnOver;
            BtnItem.OnOut += Item_OnOut;

        }

        void Update()
        {

        }
    }
}
