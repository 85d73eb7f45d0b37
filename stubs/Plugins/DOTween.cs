// Stand-in for the DOTween plug-in: scale tweens and delayed calls that a hidden updater runs each
// frame, on game time or, with SetUpdate(true) or ignoreTimeScale, on unscaled time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// This stub has only OutQuad, which is the default here as in DOTween, and OutExpo. DOTween
    /// itself offers many more eases.
    /// </summary>
    public enum Ease
    {
        OutQuad,
        OutExpo
    }

    public class Tween
    {
        internal Transform target;
        internal bool hasTarget;
        internal float delay;
        internal float duration;
        internal float elapsed;
        internal bool unscaled;
        internal Ease ease = Ease.OutQuad;
        internal Action<float> apply;
        internal TweenCallback onComplete;

        /// <summary>
        /// Advances the tween; false once it is done or its target is gone.
        /// </summary>
        internal bool Advance()
        {
            if (hasTarget && target == null)
            {
                return false;
            }
            float dt = unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            if (delay > 0f)
            {
                delay -= dt;
                return true;
            }
            elapsed += dt;
            float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
            if (apply != null)
            {
                apply(Eased(t));
            }
            if (t < 1f)
            {
                return true;
            }
            if (onComplete != null)
            {
                onComplete();
            }
            return false;
        }

        float Eased(float t)
        {
            if (ease == Ease.OutExpo)
            {
                return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
            }
            return t * (2f - t);
        }
    }

    public class Tweener : Tween
    {
    }

    public class DOTweenUpdater : MonoBehaviour
    {
        static DOTweenUpdater instance;
        List<Tween> tweens = new List<Tween>();

        internal static T Add<T>(T tween) where T : Tween
        {
            if (instance == null)
            {
                GameObject host = new GameObject("[DOTween]");
                DontDestroyOnLoad(host);
                instance = host.AddComponent<DOTweenUpdater>();
            }
            instance.tweens.Add(tween);
            return tween;
        }

        void Update()
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tween.Advance())
                {
                    tweens.Remove(tween);
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            // The start scale is read when DOScale is called. DOTween reads it when the tween
            // starts, which differs only if the scale changes before the first update.
            Vector3 start = target.localScale;
            return DOTweenUpdater.Add(new Tweener
            {
                target = target,
                hasTarget = true,
                duration = duration,
                apply = t => target.localScale = Vector3.LerpUnclamped(start, endValue, t)
            });
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.ease = ease;
            return tween;
        }

        public static T SetUpdate<T>(this T tween, bool isIndependentUpdate) where T : Tween
        {
            tween.unscaled = isIndependentUpdate;
            return tween;
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return DOTweenUpdater.Add(new Tween { delay = delay, onComplete = callback, unscaled = ignoreTimeScale });
        }
    }
}
