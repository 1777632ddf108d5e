// Stand-in for DOTween's Tween (namespace DG.Tweening), written from the calls. A tween plays as soon
// as it is made: each frame (DOTween.Advance) it waits out its delay, reads its start value, moves its
// value along its ease, runs OnUpdate, and at its end sets the end value, runs OnComplete and, unless
// SetAutoKill(false), is killed. As in DOTween's safe mode, a tween whose target was destroyed or whose
// getter/setter throws is killed, and an error in a callback is logged and the tween goes on.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal bool autoKill = true;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal TweenCallback onUpdate;

        internal bool active = true;
        internal bool isPlaying = true;
        internal bool isComplete;
        private bool started;
        private float delayElapsed;
        private float position;
        private int completedLoops;

        internal abstract void Startup();

        internal abstract void Apply(float easedPosition, bool atEnd);

        internal void Update(float deltaTime)
        {
            if (!active || !isPlaying || isComplete)
            {
                return;
            }
            if (TargetGone())
            {
                Kill();
                return;
            }
            if (delayElapsed < delay)
            {
                delayElapsed += deltaTime;
                if (delayElapsed < delay)
                {
                    return;
                }
                deltaTime = delayElapsed - delay;
            }
            if (!Start())
            {
                return;
            }
            position += deltaTime;
            while (duration > 0f && position >= duration && (loops < 0 || completedLoops + 1 < loops))
            {
                position -= duration;
                completedLoops++;
            }
            if (duration <= 0f || position >= duration)
            {
                Finish();
                return;
            }
            if (SafeApply(EaseValue(ease, position / duration), false))
            {
                Invoke(onUpdate);
            }
        }

        /// <summary>Jumps to the end, as DOTween's Complete does; a tween with endless loops is left alone.</summary>
        internal void CompleteNow()
        {
            if (!active || isComplete || loops < 0)
            {
                return;
            }
            if (TargetGone())
            {
                Kill();
                return;
            }
            delayElapsed = delay;
            if (Start())
            {
                Finish();
            }
        }

        internal void Kill()
        {
            active = false;
            isPlaying = false;
        }

        private bool Start()
        {
            if (started)
            {
                return true;
            }
            started = true;
            try
            {
                Startup();
                return true;
            }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween: a tween's target could not be read and the tween was killed: " + e);
                Kill();
                return false;
            }
        }

        private void Finish()
        {
            position = duration;
            if (!SafeApply(1f, true))
            {
                return;
            }
            isComplete = true;
            isPlaying = false;
            Invoke(onUpdate);
            Invoke(onComplete);
            if (autoKill)
            {
                Kill();
            }
        }

        private bool SafeApply(float easedPosition, bool atEnd)
        {
            try
            {
                Apply(easedPosition, atEnd);
                return true;
            }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween: a tween's target could not be set and the tween was killed: " + e);
                Kill();
                return false;
            }
        }

        private bool TargetGone()
        {
            UnityEngine.Object unityTarget = target as UnityEngine.Object;
            return !ReferenceEquals(unityTarget, null) && unityTarget == null;
        }

        private static void Invoke(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween: an error inside a tween callback was caught: " + e);
            }
        }

        private static float EaseValue(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InCubic:
                    return t * t * t;
                case Ease.OutCubic:
                    t -= 1f;
                    return t * t * t + 1f;
                case Ease.InQuart:
                    return t * t * t * t;
                case Ease.OutQuart:
                    t -= 1f;
                    return 1f - t * t * t * t;
                default:
                    return -t * (t - 2f);
            }
        }
    }
}
