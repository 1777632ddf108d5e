// Stand-in for DOTween's DOSetter<T> (namespace DG.Tweening.Core), written from the calls.
namespace DG.Tweening.Core
{
    public delegate void DOSetter<in T>(T pNewValue);
}
