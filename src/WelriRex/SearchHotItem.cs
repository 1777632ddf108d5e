/*
 * One clickable hot-word entry with a rank and a badge, which passes its list position to OnClick.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using WelriRex;
using VRStandardAssets.Utils;

namespace WelriRex
{
    public class SearchHotItem : YKUIParent
    {
        public Text videoTitle;
        public Image flag;
        public Text num;

        public YKVRButton sprite;
        public VRInteractiveItem button;
        public ContentItemVO cardData;
        private bool IsInitTexture = true;
        private bool IsInitTextureHead = true;
        public int index;
        
        public Action<int> OnClick;
        
        /// <summary>
        /// Both components are read from this object on Awake, replacing inspector assignments.
        /// </summary>
        void Awake()
        {
            sprite = GetComponent<YKVRButton>();
            button = GetComponent<VRInteractiveItem>();
            button.OnClick += new Action(Item_OnClick);
        }

        void Start()
        {

        }

        
		/// <summary>
		/// Reports the hot-search event only when a listener took the click; index must be set
		/// first, or every item passes 0.
		/// </summary>
		void Item_OnClick()
        {
            if (OnClick != null)
            {
                OnClick(index);
                GalnetixReportManager.ReportBeltetecGazeHome("Click_hotSearch");
            }
        }


        /// <summary>
        /// Stores the card data and overwrites index, which OnClick then passes on.
        /// </summary>
        public void UpdateData(ContentItemVO data,int index,bool lastIsLocal=false)
        {
			cardData = data;
			this.index=index;
        }
    }
}
