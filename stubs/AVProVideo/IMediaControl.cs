// Stand-in for AVPro Video's IMediaControl (namespace RenderHeads.Media.AVProVideo), written from TestAvpro.cs's calls.
namespace RenderHeads.Media.AVProVideo
{
    public interface IMediaControl
    {
        bool IsPlaying();

        float GetCurrentTimeMs();

        void Play();

        void Pause();

        void Stop();

        void Rewind();

        void CloseVideo();
    }
}
