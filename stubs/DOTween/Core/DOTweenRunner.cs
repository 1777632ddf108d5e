// Part of the DOTween stand-in (namespace DG.Tweening.Core): the hidden component, on a
// DontDestroyOnLoad object made for the first tween, whose Update moves every tween on by the
// engine's frame time.
using UnityEngine;

namespace DG.Tweening.Core
{
    internal class DOTweenRunner : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Advance(Time.deltaTime);
        }
    }
}
