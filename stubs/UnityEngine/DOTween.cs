// Stand-in for DOTween (DG.Tweening): the tweens the game uses, run over the host's frames.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Linear, OutQuad, InBack, OutBack }

    public delegate void TweenCallback();

    public class Tween
    {
        static readonly List<Tween> running = new List<Tween>();
        Component target;
        float duration, elapsed;
        Action<float> apply;
        Ease ease = Ease.OutQuad;
        TweenCallback onComplete;

        internal static Tween Run(Component target, float duration, Action<float> apply)
        {
            Tween t = new Tween { target = target, duration = duration, apply = apply };
            running.Add(t);
            return t;
        }

        public Tween SetEase(Ease ease) { this.ease = ease; return this; }
        // No time scale here, so unscaled time is game time.
        public Tween SetUpdate(bool isIndependentUpdate) { return this; }
        public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }

        internal static int Kill(Component target) { return running.RemoveAll(t => t.target == target); }

        internal static void Tick(float dt)
        {
            foreach (Tween t in running.ToArray())
            {
                if (!running.Contains(t)) continue;
                if (t.target == null)
                {
                    running.Remove(t);
                    continue;
                }
                t.elapsed = Math.Min(t.elapsed + dt, t.duration);
                t.apply(t.elapsed < t.duration ? Eased(t.ease, t.elapsed / t.duration) : 1);
                if (t.elapsed < t.duration) continue;
                running.Remove(t);
                if (t.onComplete != null) t.onComplete();
            }
        }

        static float Eased(Ease ease, float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                default: return t * (2 - t);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float from = target.alpha;
            return Tween.Run(target, duration, t => target.alpha = from + (endValue - from) * t);
        }

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localScale;
            return Tween.Run(target, duration, t => target.localScale = from + (endValue - from) * t);
        }

        public static Tween DOFillAmount(this Image target, float endValue, float duration)
        {
            float from = target.fillAmount;
            return Tween.Run(target, duration, t => target.fillAmount = from + (endValue - from) * t);
        }

        public static int DOKill(this Component target) { return Tween.Kill(target); }
    }
}
