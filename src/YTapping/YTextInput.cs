/*
 * A gaze-clickable text field that holds keyboard focus through the static CurrentActiveInput, so
 * only the most recently activated field is referenced there. Clicking a field deactivates the
 * previous one, starts a blinking caret and shows the active sprite; deactivating undoes these.
 * The text property trims input to CharacterLimit and shows the placeholder object only while the
 * text is empty. YKeyManager edits the active field through this property.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using VRStandardAssets.Utils;


namespace YTapping
{
    public class YTextInput : MonoBehaviour
    {
        /// <summary>
        /// Set only by ActiveInput and cleared only by DisactiveInput on the same field.
        /// </summary>
        public static YTextInput CurrentActiveInput;


        public YKeyboard keyboard;
        public VRInteractiveItem item;
        public Image ImageDisplay;
		public Sprite SpriteNormal;
		public Sprite SpriteActive;
	

        public GameObject PlaceHolderObject;
        public  int CharacterLimit;
        public string PlaceHolder;
        public Color CaretColor;
        private Color CaretColorAlpha;
        private bool _isActivating;

        public Image CaretInput;
        private const float caretBlinkTime = 0.55f;

        public Text inputField;

        public bool isActivating
        {
            get
            {
                return _isActivating;
            }
        }

        public void ActiveInput()
        {
            if (CurrentActiveInput != null)
            {
                // If this field is already active, it is first deactivated, which restarts its
                // caret blink.
                CurrentActiveInput.DisactiveInput();
            }
            _isActivating = true;
            CurrentActiveInput = this;

            ActiveCaret();
            if (ImageDisplay != null && SpriteActive != null)
            {
                ImageDisplay.sprite = SpriteActive;
            }
          
        }

        public void DisactiveInput()
        {
            if (CurrentActiveInput == this)
            {
                CurrentActiveInput = null;
            }
            _isActivating = false;
            DisactiveCaret();
            if (ImageDisplay != null && SpriteNormal != null)
            {
                ImageDisplay.sprite = SpriteNormal;
            }
        }

        public void ResetStatus()
        {
            DisactiveInput();
            text = string.Empty;
        }

        public string text
        {
            get
            {
                return inputField.text;
            }
            set
            {
                // A CharacterLimit of 0 means no limit. With a limit of 5, setting helloworld
                // stores hello.
                if (CharacterLimit != 0 && value.Length > CharacterLimit)
                {
                    inputField.text = value.Substring(0, CharacterLimit);
                }
                else
                {
                    inputField.text = value;
                }

                if (inputField.text.Length == 0)
                {
                    // The layout is rebuilt at once so the Text's size reflects the new text in
                    // the same frame.
                    LayoutRebuilder.ForceRebuildLayoutImmediate(inputField.rectTransform);
                    PlaceHolderObject.SetActive(true);
                }
                else
                {

                    LayoutRebuilder.ForceRebuildLayoutImmediate(inputField.rectTransform);
                    PlaceHolderObject.SetActive(false);
                }
            }
        }

        public void SetKeyBoard(YKeyboard keyboard)
        {
            this.keyboard = keyboard;
        }

        void Awake()
        {
            if (item == null)
            {
                item = GetComponent<VRInteractiveItem>();
            }
            if (item != null)
            {
                item.OnClick += () =>
                {                   
                    ActiveInput();
                };
            }
            // A copy of CaretColor with alpha 0, used as the hidden caret state.
            CaretColorAlpha = new Color(CaretColor.r, CaretColor.g, CaretColor.b, 0);
            CaretInput.color = CaretColorAlpha;
            if (inputField.text.Length == 0)
            {
                PlaceHolderObject.SetActive(true);
            }
            // Each field starts inactive, with the caret hidden and the normal sprite shown.
            DisactiveInput();
        }

        void Start()
        {



        }

        bool isTyping;

        void ActiveCaret()
        {
            // isTyping keeps a second activation from scheduling another repeating blink.
            if (!isTyping)
            {
                // One blink every 1.1 seconds: 0.55 seconds fading in plus 0.55 seconds fading
                // out.
                InvokeRepeating("BlinkCaret", 0, caretBlinkTime * 2f);
                isTyping = true;
            }
        }

        void DisactiveCaret()
        {
            if (isTyping)
            {
                // The caret's tweens are completed before it is set to the transparent color, so a
                // running fade-in does not leave it visible afterwards.
                CaretInput.DOComplete();
                CaretInput.color = CaretColorAlpha;
                CancelInvoke("BlinkCaret");
                isTyping = false;
            }
        }

        void BlinkCaret()
        {
            CaretInput.DOColor(CaretColor, 0.55f).OnComplete(() =>
            {
                CaretInput.DOColor(CaretColorAlpha, caretBlinkTime);
            });
        }
    }
}
