/*
 * Keyboard view that collects every YKey under Keys, inactive ones included, and subscribes one
 * handler per key that branches on the key's type. BACKSPACE and FUNCTION taps are raised again as
 * their own events, SYMBAL swaps the letter and symbol panels, and SHIFT toggles the shift state
 * on all keys. Any other tap is passed on through OnKeyTap with the key's word. Show moves the
 * keyboard to an optional anchor and resets the layout before activating it.
 */
using System;
using UnityEngine;

namespace YTapping
{
    public class YKeyboard : MonoBehaviour
    {
   

        public Transform Keys;
        public GameObject letterPanel;
        public GameObject symbalPanel;


        public Action<string> OnKeyTap;
        public Action OnKeyBackSpace;
        public Action OnKeyFunction;
        private YKey[] KeyList;

        private bool ShowSymbal;
        private bool IsShifting;

        void Awake()
        {
            // The true argument includes keys on the hidden symbol panel, so they also get
            // handlers and shift updates.
            KeyList = Keys.GetComponentsInChildren<YKey>(true);
            symbalPanel.SetActive(false);
            foreach (var key in KeyList)
            {
                // Each lambda captures its own key, and the handler reads keyType when the tap
                // happens, not when it subscribes.
                YKey tmpKey = key;
                tmpKey.OnKeyTap += (word) =>
                {
                    if (tmpKey.keyType == YKey.KeyType.BACKSPACE)
                    {
                        if (OnKeyBackSpace != null)
                        {
                            OnKeyBackSpace();
                        }
                    }
                    else if (tmpKey.keyType == YKey.KeyType.SYMBAL)
                    {
                        OnSymbal();
                    }
                    else if (tmpKey.keyType == YKey.KeyType.SHIFT)
                    {
                        OnShift();
                    }
                    else if (tmpKey.keyType == YKey.KeyType.FUNCTION)
                    {
                        if (OnKeyFunction != null)
                        {
                            OnKeyFunction();
                        }
                    }
                    else
                    {
                        if (OnKeyTap != null)
                        {
                            OnKeyTap(word);
                        }
                    } 
                };
            }
        }

        public void Show(Transform destTransform = null)
        {
            if (destTransform != null)
            {
                this.transform.position = destTransform.position;
                this.transform.rotation = destTransform.rotation;
            }
            // ResetLayout runs before activation, so each showing starts on the letter panel with
            // shift off.
            ResetLayout();
            this.gameObject.SetActive(true);
        }

        public void Hide()
        {
            this.gameObject.SetActive(false);
        }

        public void ResetLayout()
        {
            IsShifting = false;
            ShowSymbal = false;
            symbalPanel.SetActive(false);
            letterPanel.SetActive(true);
            foreach (var key in KeyList)
            {
                key.TriggerReset();
            }
        }



        private void OnSymbal()
        {
            if (ShowSymbal)
            {
                symbalPanel.SetActive(false);
                letterPanel.SetActive(true);
                ShowSymbal = false;
            }
            else
            {
                symbalPanel.SetActive(true);
                letterPanel.SetActive(false);
                ShowSymbal = true;
            }
        }

        private void OnShift()
        {
            // Shift toggles, so a second SHIFT tap sends false to every key and restores the
            // normal words.
            IsShifting = !IsShifting;
            foreach (var key in KeyList)
            {
                key.TriggerShift(IsShifting);
            }
        }

    }
}
