// Replacement for the DOTween tweening library (namespace DG.Tweening), which can't be had here.
// Lives in stubs/DOTween. Only the members the game calls: DOScale, DOMoveY, DOShakePosition, DOColor,
// SetEase, SetLoops, SetDelay, OnUpdate, OnComplete, Kill/Play/Pause. Tweens really interpolate on the
// UnityEngine stand-in's frames: a hidden runner object's Update advances them by Time.deltaTime.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    // Unset means the default ease, OutQuad (as in DOTween).
    public enum Ease { Unset, Linear, InSine, InBack, OutBack, InOutBack, InBounce, OutBounce }

    public enum LoopType { Restart, Yoyo }

    public class Tween
    {
        internal UnityEngine.Object target;
        internal float duration, delay, elapsed;
        internal int loops = 1; // -1 = forever
        internal LoopType loopType;
        internal Ease ease;
        internal Action start;        // reads the start value when the tween begins (after the delay)
        internal Action<float> apply; // applies a fraction: 0 = start value, 1 = end value
        internal TweenCallback onUpdate, onComplete;
        internal bool killed, paused, started;

        // Returns false once the tween has ended or was killed.
        internal bool Advance(float dt)
        {
            if (killed) return false;
            if (target == null) { killed = true; return false; } // target destroyed: killed silently
            if (paused) return true;
            elapsed += dt;
            if (elapsed < delay) return true;
            if (!started) { started = true; start(); }
            float time = elapsed - delay;
            // The small tolerance keeps summed frame steps (0.02 * 15) from missing an exact 0.3.
            int done = duration > 0f ? (int)(time / duration + 1e-4f) : int.MaxValue;
            if (duration <= 0f || (loops >= 0 && done >= loops))
            {
                killed = true;
                apply(loopType == LoopType.Yoyo && loops % 2 == 0 ? 0f : 1f);
                onUpdate?.Invoke();
                onComplete?.Invoke();
                return false;
            }
            float t = Math.Max(0f, (time - done * duration) / duration);
            if (loopType == LoopType.Yoyo && done % 2 == 1) t = 1f - t;
            apply(Evaluate(ease, t));
            onUpdate?.Invoke();
            return true;
        }

        // Robert Penner's easing equations.
        static float Evaluate(Ease e, float t)
        {
            const float s = 1.70158f, s2 = s * 1.525f;
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - MathF.Cos(t * MathF.PI / 2f);
                case Ease.InBack: return t * t * ((s + 1f) * t - s);
                case Ease.OutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
                case Ease.InOutBack:
                    t *= 2f;
                    if (t < 1f) return 0.5f * (t * t * ((s2 + 1f) * t - s2));
                    t -= 2f; return 0.5f * (t * t * ((s2 + 1f) * t + s2) + 2f);
                case Ease.InBounce: return 1f - Bounce(1f - t);
                case Ease.OutBounce: return Bounce(t);
                default: return t * (2f - t); // OutQuad
            }
        }

        static float Bounce(float t)
        {
            if (t < 1f / 2.75f) return 7.5625f * t * t;
            if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
            if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
            t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
        }
    }

    public class Tweener : Tween { }

    // The hidden object that advances every live tween once a frame.
    internal sealed class TweenRunner : MonoBehaviour
    {
        static readonly List<Tween> live = new List<Tween>();
        static TweenRunner instance;

        internal static Tweener Add(UnityEngine.Object target, float duration, Action start, Action<float> apply)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<TweenRunner>();
            }
            Tweener t = new Tweener { target = target, duration = duration, start = start, apply = apply };
            live.Add(t);
            return t;
        }

        void Update()
        {
            foreach (Tween t in live.ToArray())
                if (!t.Advance(Time.deltaTime)) live.Remove(t);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default;
            return TweenRunner.Add(target, duration, () => from = target.localScale,
                f => target.localScale = new Vector3(L(from.x, endValue.x, f), L(from.y, endValue.y, f), L(from.z, endValue.z, f)));
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            float from = 0f;
            return TweenRunner.Add(target, duration, () => from = target.position.y, f =>
            {
                Vector3 p = target.position;
                target.position = new Vector3(p.x, L(from, endValue, f), p.z);
            });
        }

        // Moves localPosition to random points around the start (vibrato points a second, each turned
        // about 180 +/- randomness degrees from the last), shrinking to nothing at the end.
        public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato, float randomness, bool snapping)
        {
            Vector3 from = default;
            int count = Math.Max(1, (int)(vibrato * duration));
            Vector3[] points = new Vector3[count];
            return TweenRunner.Add(target, duration, () =>
            {
                from = target.localPosition;
                float angle = UnityEngine.Random.Range(0f, 360f);
                for (int i = 0; i < count; i++)
                {
                    angle += 180f + UnityEngine.Random.Range(-randomness, randomness);
                    float r = angle * MathF.PI / 180f;
                    points[i] = new Vector3(MathF.Cos(r) * strength, MathF.Sin(r) * strength, 0f);
                }
            }, f =>
            {
                Vector3 o = points[Math.Min(count - 1, (int)(f * count))];
                float x = from.x + o.x * (1f - f), y = from.y + o.y * (1f - f);
                if (snapping) { x = MathF.Round(x); y = MathF.Round(y); }
                target.localPosition = new Vector3(x, y, from.z);
            });
        }

        // Covers both Image.DOColor and Text.DOColor.
        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            Color from = default;
            return TweenRunner.Add(target, duration, () => from = target.color,
                f => target.color = new Color(L(from.r, endValue.r, f), L(from.g, endValue.g, f), L(from.b, endValue.b, f), L(from.a, endValue.a, f)));
        }

        static float L(float a, float b, float f) { return a + (b - a) * f; }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops < 0 ? -1 : Math.Max(1, loops);
            t.loopType = loopType;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    // Safe on a null tween, as in DOTween.
    public static class TweenExtensions
    {
        /// <summary>
        /// Kill takes no complete flag here. DOTween's Kill(true) first jumps the tween to its end
        /// and completes it, while this Kill only stops it, as DOTween's default Kill(false) does.
        /// </summary>
        public static void Kill(this Tween t) { if (t != null) t.killed = true; }
        public static T Play<T>(this T t) where T : Tween { if (t != null) t.paused = false; return t; }
        public static T Pause<T>(this T t) where T : Tween { if (t != null) t.paused = true; return t; }
    }
}
