using UnityEngine;
using VRStandardAssets.Utils;

namespace YKActionType
{
    /// <summary>
    /// Lets an item be clicked by gaze alone: while the gaze circle is up, resting the gaze on it
    /// for the dwell time clicks it, and looking away first cancels the click.
    /// </summary>
    public class Gazeable : MonoBehaviour
    {
        public enum LoadingType
        {
            LoadingBlue,
        }

        private VRInteractiveItem item;

        public void SetLoadingType(LoadingType type)
        {
            // The gaze circle (GazeCirclePanel) looks the same for every item: nothing reads the type.
        }

        void Awake()
        {
            item = GetComponent<VRInteractiveItem>();
            if (item != null)
            {
                item.OnOver += OnGazeIn;
                item.OnOut += OnGazeOut;
            }
        }

        void OnDestroy()
        {
            if (item != null)
            {
                item.OnOver -= OnGazeIn;
                item.OnOut -= OnGazeOut;
            }
        }

        private void OnGazeIn()
        {
            if (GazeCirclePanel.NeedShowGaze)
            {
                Invoke("GazeClick", GazeCirclePanel.GAZE_DURATION);
            }
        }

        private void OnGazeOut()
        {
            CancelInvoke("GazeClick");
        }

        private void GazeClick()
        {
            item.Click();
        }
    }
}
