// Stand-in for DOTween's TweenCallback (namespace DG.Tweening), written from the calls.
namespace DG.Tweening
{
    public delegate void TweenCallback();
}
