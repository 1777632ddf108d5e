// Stand-in for DOTween's Ease (namespace DG.Tweening), written from the calls: the curves the app names,
// plus OutQuad, the curve a tween has when none is set.
namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutQuad,
        InCubic,
        OutCubic,
        InQuart,
        OutQuart
    }
}
