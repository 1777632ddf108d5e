/*
 * Handles one category button in the movie library list. Hover swaps the background sprite, moves
 * the item 0.1 toward negative local Z and enlarges its collider. A click runs OnClick, records
 * the item as selected on CategoryListPanel and plays a short press, and leaving hover undoes the
 * move and collider change. SetSelected and SetUnselected set the selection state, which controls
 * the sprite and keeps the data's ClickItemNumber count.
 */
using System;
using UnityEngine;
using WelriRex;
using VRStandardAssets.Utils;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using DG.Tweening;
using UnityEngine.UI;

namespace WelriRex
{
    public class YKMovieLibreryCategoryItem : YKUIParent
    {
        /// <summary> 按钮交互层 </summary>
        public VRInteractiveItem YKButton;
        
        /// <summary> 背景图  </summary>
        public Image ImageWordBg;
        /// <summary> 通用背景图片 </summary>
        public Sprite NormalImg;
        /// <summary> 接近背景图片 </summary>
        public Sprite HoverImg;

        /// <summary> 标题文字 </summary>
        public Text YKText;

        public int ItemId;

        public ResultContentsMovieLibrary categoryData;

        public BoxCollider boxCollider;

        public enum Status
        {
            /// <summary> 选中状态 </summary>
            Select = 0,

            /// <summary> 未选中 </summary>
            UnSelect,

            /// <summary> 滑动选中状态 </summary>
            SlideSelect,

            /// <summary> 滑动第一个边界状态 </summary>
            SlideBorderFirst,

            /// <summary> 滑动第二个边界状态 </summary>
            SlideBorderSecond,
        }

        /// <summary> 当前状态 </summary>
        private Status CurrentStatus;

        public Action OnClick;
        public Action OnOver;
        public Action OnOut;

        private Tweener t;

        private float normalPositionZ;
        private float hoverPositionZ;
        private float clickPositionZ;
        /// <summary>
        /// Makes sure normalPositionZ is sampled only on the first hover, so later tweens return to
        /// the original resting depth instead of a mid-animation position.
        /// </summary>
        private bool isFirstOver = false;

        private Vector3 colliderSize;

        private void Awake()
        {
            // Keeps the authored collider size so Item_OnOut can undo the enlargement made on
            // hover.
            colliderSize = boxCollider.size;
        }

        void Start()
        {
            YKButton = this.GetComponent<VRInteractiveItem>();
            YKButton.OnClick += Item_OnClick;
            YKButton.OnOver += Item_OnOver;
            YKButton.OnOut += Item_OnOut;
        }

        void Item_OnClick()  // 点击动作
        {
            if (OnClick != null)
            {
                OnClick();
            }
            // Stored in the shared static only after the OnClick handlers have run.
            CategoryListPanel.BeSelectedID = ItemId;        // Item 背选中的按钮保存
            if (CurrentStatus != Status.Select)
            {
                // The press moves to clickPositionZ in 0.1 seconds, then back to normalPositionZ
                // in another 0.1 seconds. Selected items skip this animation.
                this.gameObject.transform.DOLocalMoveZ(clickPositionZ, 0.1f).OnComplete(() =>
                {
                    this.transform.DOLocalMoveZ(normalPositionZ, 0.1f);
                });
            }
        }


        /// <summary>
        /// Runs the OnClick handlers without the press animation or the BeSelectedID update.
        /// </summary>
        public void Item_Selected()
        {
            if (OnClick != null)
            {
                OnClick();
            }
        }

        void Item_OnOver()  // 接近事件
        {
            if (OnOver != null)
            {
                OnOver();
            }
            if (CurrentStatus != Status.Select)
            {
                ImageWordBg.GetComponent<Image>().sprite = HoverImg;
                if(!isFirstOver)
                {
                    normalPositionZ = this.gameObject.transform.localPosition.z;
                    isFirstOver = true;
                }
                // Example: a resting Z of 0.5 gives a hover depth of 0.4 and a click depth of 0.3.
                hoverPositionZ = normalPositionZ - 0.1f;
                clickPositionZ = hoverPositionZ - 0.1f;
                this.gameObject.transform.DOLocalMoveZ(hoverPositionZ, 0.1f);
                // Grows the collider by 0.1 in x and y while hovered, so 1×0.5 becomes 1.1×0.6,
                // with z unchanged.
                Vector3 v3 = new Vector3(colliderSize.x + 0.1f, colliderSize.y + 0.1f, colliderSize.z);
                boxCollider.size = v3;
            }

        }

        void Item_OnOut()  // 离开事件
        {
            if (CurrentStatus != Status.Select)
            {
                ImageWordBg.GetComponent<Image>().sprite = NormalImg;
            }
            if (OnOut != null)
            {
                OnOut();
            }

            // The move back and the collider reset also run for selected items; only the sprite
            // swap is skipped for them.
            this.gameObject.transform.DOLocalMoveZ(normalPositionZ, 0.1f);

            boxCollider.size = colliderSize;
        }

        public void UpdateData(ResultContentsMovieLibrary data ,int itemId)
        {
            ItemId = itemId;
            categoryData = data;
            // The title comes from the first entry of the first options row, so options needs at
            // least one non-empty row.
            YKText.text = data.options[0][0];
            // Every data update resets the selection, which also sets ClickItemNumber to 0.
            SetUnselected();
        }

        public void SetItemTitleLabel(string str)
        {
            YKText.text = str;
        }

        public void SetSelected()
        {
            // The count rises on every call, even when the item is already selected, so repeated
            // selections count 1, 2, 3 until SetUnselected resets it.
            categoryData.ClickItemNumber++;
            if (CurrentStatus == Status.Select)
            {
                return;
            }
            CurrentStatus = Status.Select;
            ImageWordBg.GetComponent<Image>().sprite = HoverImg;
        }

        public void SetUnselected()
        {
            categoryData.ClickItemNumber = 0;
            if (CurrentStatus == Status.UnSelect)
            {
                return;
            }
            t.Complete();
            CurrentStatus = Status.UnSelect;
            ImageWordBg.GetComponent<Image>().sprite = NormalImg;
        }

        public void EnableCOllider()
        {
            boxCollider.enabled = false;
        }
        public void DisableCollider()
        {
            boxCollider.enabled = true;
        }
    }
}
