/*
 * Switches a dot indicator between a small image and a large image with a selection background, by
 * enabling one set and disabling the other.
 */
using UnityEngine;
using VRStandardAssets.Utils;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using DG.Tweening;
using UnityEngine.UI;


namespace WelriRex
{
    public class YKVRBlueDot : YKUIParent
    {

        public Image imgDot;
        public Image imgDotBig;
        public Image imgDotSelectBg;

        public void ZoomIn()
        {
            // Only the Image components are toggled, so their game objects stay active.
            imgDot.enabled = false;
            imgDotBig.enabled = true;
            imgDotSelectBg.enabled = true;
        }


        public void ZoomOut()
        {
            imgDot.enabled = true;
            imgDotBig.enabled = false;
            imgDotSelectBg.enabled = false;
        }

    }

}
