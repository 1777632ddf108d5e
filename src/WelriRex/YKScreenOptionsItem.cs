using UnityEngine;
using WelriRex;
using System;
using VRStandardAssets.Utils;
using UnityEngine.UI;

namespace WelriRex
{
    /// <summary>
    /// Filter option entry. Its background highlight is visible only while the gaze is on it.
    /// </summary>
    public class YKScreenOptionsItem :YKUIParent
    {
        /// <summary> 按钮交互层 </summary>
        public VRInteractiveItem YKButton;

        /// <summary> 背景图片 </summary>
        public Image ImageWordBg;

        /// <summary> 标题文字 </summary>
        public Text YKText;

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

        //Container外部的第几列列表
        private int index;

        /// <summary> 当前状态 </summary>
        private Status CurrentStatus;

        public Action OnClick;
        public Action OnOver;
        public Action OnOut;

        void Start()
        {
            YKButton = this.GetComponent<VRInteractiveItem>();
            YKButton.OnClick += Item_OnClick;
            YKButton.OnOver += Item_OnOver;
            YKButton.OnOut += Item_OnOut;
        }

        public void UpdateData(string data)
        {
            YKText.text = data;
        }

        void Item_OnClick()  // 点击动作
        {

            if (OnClick != null)
            {
                OnClick();
            }
        }

        void Item_OnOver()  // 接近事件
        {
            // The highlight follows gaze alone; CurrentStatus is not consulted.
            ImageWordBg.gameObject.SetActive(true);
        }

        void Item_OnOut()  // 离开事件
        {
            ImageWordBg.gameObject.SetActive(false);
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
