namespace WelriRex
{
    /// <summary>
    /// The live show's details beside live playback: the same title, time, place and scrolling
    /// description as the preview's info panel, filled from the show being played.
    /// </summary>
    public class LiveDetailsPanel : LivePreviewInfoPanel
    {
        private bool _canShow = true;

        /// <summary>
        /// Cleared while a show without details plays; new details set it again.
        /// </summary>
        public bool canShow
        {
            get { return _canShow; }
            set { _canShow = value; }
        }

        public void ShowView()
        {
            Show();
        }

        public void HideView()
        {
            Hide();
        }

        public void UpdateLiveDetails(ContentItemVO vo)
        {
            if (vo == null)
                return;
            canShow = true;
            updateTitle(vo.videoTitle);
            updateTime(vo.beginTime);
            updateLocation(vo.place);
            updateDesc(vo.intro);
        }
    }
}
