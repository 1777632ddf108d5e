/*
 * Shows one row in a list of clips, with title, duration and play count, marks the clip that is
 * currently playing, and raises OnClick without arguments when pressed. Selection is shown by
 * switching the YKVRButton: UpdateData resets it to enabled and SetCurrentSelect disables it.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using VRStandardAssets.Utils;

namespace WelriRex
{
    public class LiveTidbitsItem : YKUIParent
    {
        public Text txtIndex;
        public Text txtTime;
        public Text txtVV;
        public YKVRButton sprite;
        public VRInteractiveItem button;
        public GameObject positive;
        public ContentItemVO cardData;
        public int index;
        public System.Action OnClick;

        void Awake()
        {
            // Both references are read from this object and override any values assigned to the
            // public fields.
            sprite = GetComponent<YKVRButton>();
            button = GetComponent<VRInteractiveItem>();
            button.OnClick += Item_OnClick;
        }

        // Use this for initialization
        void Start()
        {

        }

        private void Item_OnClick()
        {
            if (OnClick != null)
            {
                OnClick();
            }
        }

        public void UpdateData(ContentItemVO data, int index)
        {
            // Resetting first means a reused row never keeps the disabled look of an earlier
            // selection.
            InitSelectState();
            this.cardData = data;
            this.index = index;
            txtIndex.text = TextWidth.StripLengthWithSuffix(data.videoTitle, txtIndex, 250);
            txtTime.text = CommonUtils.formatTime((int)data.duration);
            txtVV.text = data.PlayCountWording() + "人已看";
            // Compares against PagePlayVideo's static entry item, so that item must be set before
            // rows are filled.
            if (data.videoID == PagePlayVideo.entryContentItemVO.videoID) {
                ShowPositive();
            } else {
                HidePositive();
            }
        }

        private void ShowPositive() {
            positive.SetActive(true);
        }

        private void HidePositive() {
            positive.SetActive(false);
        }

        public void InitSelectState() {
            sprite.SetEnable();
        }

        public void SetCurrentSelect()
        {
            sprite.SetDisable();
        }
    }
}
