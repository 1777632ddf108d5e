// Stand-in for DOTween's TweenExtensions (namespace DG.Tweening), written from the calls. As in DOTween,
// a null or killed tween is ignored.
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        public static void Complete(this Tween t)
        {
            if (t != null)
            {
                t.CompleteNow();
            }
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null && t.active)
            {
                t.isPlaying = false;
            }
            return t;
        }

        public static bool IsPlaying(this Tween t)
        {
            return t != null && t.active && t.isPlaying && !t.isComplete;
        }
    }
}
