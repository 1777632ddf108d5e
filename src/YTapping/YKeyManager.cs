/*
 * Singleton that, at Start, instantiates the UI/Keyboard prefab under itself, hides it, and routes
 * its events to whichever YTextInput is currently active. Letter taps append the word, backspace
 * removes the last character, and function keys are forwarded to OnKeyFunction.
 */
using System;
using UnityEngine;

namespace YTapping
{
    public class YKeyManager : SingletonMono<YKeyManager>
    {
        public Action OnKeyFunction;
        public static YKeyboard keyboard;
        public GameObject keyboardObj;
        void Start()
        {
            keyboardObj = GameObject.Instantiate(ResManager.Load("UI/Keyboard") as GameObject);
            keyboardObj.transform.parent = this.gameObject.transform;
            keyboard = keyboardObj.GetComponentInChildren<YKeyboard>();
            keyboard.gameObject.SetActive(false);
            RegisterKeyBoard(keyboard);
        }

        public void RegisterKeyBoard(YKeyboard keyboard)
        {
            keyboard.OnKeyTap += OnKeyTap;
            keyboard.OnKeyFunction += OnFunction;
            keyboard.OnKeyBackSpace += OnKeyBackSpace;
        }

        private void OnKeyTap(string word)
        {
            Debug.Log("=====TestKeyBoard " + word);
            if (YTextInput.CurrentActiveInput != null)
            {
                // Appending goes through the YTextInput.text setter, so its character limit can
                // cut the new word off.
                YTextInput.CurrentActiveInput.text += word;
            }
            
        }

        private void OnFunction()
        {
            if (OnKeyFunction != null)
            {
                OnKeyFunction();
            }
        }

        private void OnKeyBackSpace()
        {
            // The length check keeps Remove from receiving -1 on empty text.
            if (YTextInput.CurrentActiveInput != null && YTextInput.CurrentActiveInput.text.Length > 0)
            {
                YTextInput.CurrentActiveInput.text = YTextInput.CurrentActiveInput.text.Remove(YTextInput.CurrentActiveInput.text.Length - 1);
            }
        }



        void Update()
        {
        }


    }
}
