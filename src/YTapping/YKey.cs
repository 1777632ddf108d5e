/*
 * A single gaze-operated VR keyboard key. On Awake it hooks its VRInteractiveItem's click, and for
 * non-FUNCTION keys its double-click, to OnKeyClick, which passes the key's current word to
 * OnKeyTap. TriggerShift swaps the shown sprite and text between their normal and shift forms when
 * ChangeOnShift is set, and stores the shift state so that later taps send keyWordShift. A flag
 * set after each click drops further clicks for 0.2 seconds.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;

namespace YTapping
{
    [RequireComponent(typeof (VRInteractiveItem))]
    public class YKey : MonoBehaviour
    {
        public enum KeyType
        {
            NORMAL,
            BACKSPACE,
            SYMBAL,
            SHIFT,
            FUNCTION
        }

        public YKey.KeyType keyType;
        private VRInteractiveItem keyButton;
        [Tooltip("key所代表文字")]
        public string keyWordNormal;
        [Tooltip("是否响应shift")]
        public bool ChangeOnShift;
        [Tooltip("shift时key所代表文字")]
        public string keyWordShift;

        public Sprite SpriteNormal;
        public Sprite SpriteShift;
        public Text TextDisplay;
        public Image ImageDisplay;

        private bool IsShifting;

        public Action<string> OnKeyTap;
        private bool preventDoubleClick;


        /// <summary>
        /// Unity calls this when the component is added or reset in the editor. It fills
        /// TextDisplay from a child Text, and only NORMAL keys get keyWordNormal written to it.
        /// </summary>
        private void Reset()
        {
            if (TextDisplay == null)
            {
                TextDisplay = transform.GetComponentInChildren<Text>();
                if (TextDisplay != null)
                {
                    if (keyType == KeyType.NORMAL)
                    {
                        TextDisplay.text = keyWordNormal;
                    }
                }
            }
        }

        private void Awake()
        {
            // Only NORMAL keys get their label set from keyWordNormal here; other key types keep
            // the text their Text already has.
            if (keyType == KeyType.NORMAL)
            {
                if (TextDisplay == null)
                {
                    TextDisplay = transform.GetComponentInChildren<Text>();
                    if (TextDisplay != null)
                    {
                        TextDisplay.text = keyWordNormal;
                    }
                }
            }
            keyButton = GetComponent<VRInteractiveItem>();
            keyButton.OnClick += OnKeyClick;
            if (keyType != KeyType.FUNCTION) //功能键不需要Double Input
            {
                keyButton.OnDoubleClick += OnDoubleClick;
            }
            // Appends the word to the object name, so Key becomes Key_a. The error logs in
            // TriggerShift print this name.
            gameObject.name = gameObject.name + "_" + keyWordNormal;
        }

        public void TriggerReset()
        {
            TriggerShift(false);
        }

        public void TriggerShift(bool isShift)
        {
            // IsShifting is stored even when ChangeOnShift is false, but OnKeyClick only uses it
            // together with ChangeOnShift.
            IsShifting = isShift;
            if (ChangeOnShift)
            {
                if (ImageDisplay != null)
                {
                    if (isShift)
                    {
                        if (SpriteShift != null)
                        {
                            ImageDisplay.sprite = SpriteShift;
                        }
                    }
                    else
                    {
                        if (SpriteNormal != null)
                        {
                            ImageDisplay.sprite = SpriteNormal;
                        }
                    }
                }
                if (TextDisplay != null)
                {
                    if (isShift)
                    {
                        // An empty shift word logs an error and returns, which leaves the old text
                        // shown, although the sprite swap above has already happened.
                        if (string.IsNullOrEmpty(keyWordShift))
                        {
                            Debug.LogError(gameObject.name + " keyWordShift is null");
                            return;
                        }
                        TextDisplay.text = keyWordShift;
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(keyWordNormal))
                        {
                            Debug.LogError(gameObject.name + " keyWordNormal is null");
                            return;
                        }
                        TextDisplay.text = keyWordNormal;
                    }
                }
            }
          
        }

        /// <summary>
        /// A double-click counts as one more click, so within the 0.2 second guard it is dropped.
        /// </summary>
        private void OnDoubleClick()
        {
            OnKeyClick();
        }

        private void CancelPreventDoubleClick()
        {
            preventDoubleClick = false;
        }

        private void OnKeyClick()
        {
            // With no listener the tap is lost, but the guard below is still armed.
            if (OnKeyTap != null && !preventDoubleClick)
            {
                if (ChangeOnShift && IsShifting)
                {
                    Debug.Log("=====YKey IsShifting tap " + keyWordShift);                
                    OnKeyTap(keyWordShift);
                }
                else
                {
                    Debug.Log("=====YKey tap " + keyWordNormal);
                    OnKeyTap(keyWordNormal);

                }
            }
            preventDoubleClick = true;
            // Invoked by method name, so renaming CancelPreventDoubleClick without updating this
            // string leaves the flag set, and the key then ignores all later taps.
            Invoke("CancelPreventDoubleClick", 0.2f);
        }
    }
}
