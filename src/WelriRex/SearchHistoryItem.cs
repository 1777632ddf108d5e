/*
 * One clickable recent-search entry that passes its stored list position to OnClick.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using WelriRex;
using VRStandardAssets.Utils;

namespace WelriRex
{
    public class SearchHistoryItem : YKUIParent
    {
        public Text videoTitle;
        public int index;
        public YKVRButton sprite;
        public VRInteractiveItem button;
        public Action<int> OnClick;


        /// <summary>
        /// Both components are read from this object on Awake, replacing any assigned in the
        /// inspector.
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
        /// The gaze event is reported only when a listener handled the click.
        /// </summary>
        void Item_OnClick()
        {
            if (OnClick != null)
            {
                OnClick(index);
                GalnetixReportManager.ReportBeltetecGazeHome("Click_histroySearch");
            }

        }
    }

}
