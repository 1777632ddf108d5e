// Stand-in for DOTween's Tweener (namespace DG.Tweening): a tween from a start value to an end value.
namespace DG.Tweening
{
    public abstract class Tweener : Tween
    {
    }
}
