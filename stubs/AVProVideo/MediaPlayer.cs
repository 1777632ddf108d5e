// Stand-in for AVPro Video's MediaPlayer component (namespace RenderHeads.Media.AVProVideo), written
// from TestAvpro.cs's calls. Nothing is decoded: an opened video has a 1920x1080 texture, and while it
// plays its time moves on by the engine's frame time.
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
    public class MediaPlayer : MonoBehaviour, IMediaControl, IMediaProducer
    {
        public enum FileLocation
        {
            AbsolutePathOrURL
        }

        private bool playing;
        private float timeMs;
        private Texture2D texture;

        public IMediaControl Control
        {
            get { return this; }
        }

        public IMediaProducer TextureProducer
        {
            get { return this; }
        }

        public bool OpenVideoFromFile(FileLocation location, string path, bool autoPlay = true)
        {
            CloseVideo();
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            texture = new Texture2D(1920, 1080);
            playing = autoPlay;
            return true;
        }

        private void Update()
        {
            if (playing)
            {
                timeMs += Time.deltaTime * 1000f;
            }
        }

        bool IMediaControl.IsPlaying()
        {
            return playing;
        }

        float IMediaControl.GetCurrentTimeMs()
        {
            return timeMs;
        }

        void IMediaControl.Play()
        {
            playing = texture != null;
        }

        void IMediaControl.Pause()
        {
            playing = false;
        }

        void IMediaControl.Stop()
        {
            playing = false;
        }

        void IMediaControl.Rewind()
        {
            timeMs = 0f;
        }

        public void CloseVideo()
        {
            playing = false;
            timeMs = 0f;
            texture = null;
        }

        /// <summary>
        /// The index is ignored here, so every index gives the same texture, unlike AVPro Video,
        /// whose producer returns the texture of the plane that the index names.
        /// </summary>
        Texture IMediaProducer.GetTexture(int index)
        {
            return texture;
        }
    }
}
