// Stand-in for DOTween's DOGetter<T> (namespace DG.Tweening.Core), written from the calls.
namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
}
