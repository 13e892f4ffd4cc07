// Replacement of DOTween (DG.Tweening): the player of the tweens, the enums and option types, and the ease curves.
// The engine stand-in calls TweenManager.Update once per frame with the frame's scaled delta time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal static class TweenManager
    {
        // Root tweens (not inside a sequence), in creation order.
        static readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t) { tweens.Add(t); }

        internal static Tween[] Roots() { return tweens.ToArray(); }

        internal static void Update(float dt)
        {
            // Tweens created during this update (in callbacks) start with the next one.
            int count = tweens.Count;
            for (int i = 0; i < count; i++)
            {
                Tween t = tweens[i];
                if (t.killed || t.parent != null) continue;
                // A failing setter ends its tween; the exception is logged as the engine does.
                if (!Engine.Guard(null, () => { t.Advance(dt); return true; }, false)) t.killed = true;
            }
            tweens.RemoveAll(t => t.killed || t.parent != null);
        }

        internal static void Reset()
        {
            foreach (Tween t in tweens) t.killed = true;
            tweens.Clear();
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            TweenManager.Add(s);
            return s;
        }
    }

    public delegate void TweenCallback();

    // DOTween's numbering, so that serialized values keep their meaning.
    public enum Ease
    {
        /// <summary>
        /// Unlike DOTween's Ease, this enum stops at InOutBounce. The Flash eases and the internal
        /// values after them are absent, so they can be neither set nor read back.
        /// </summary>
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc,
        InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce
    }

    public enum LoopType { Restart, Yoyo, Incremental }

    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    // Robert Penner's easing curves: progress 0..1 in, eased progress out (Back and Elastic overshoot).
    internal static class Eases
    {
        /// <summary>
        /// The Back overshoot is fixed at DOTween's default. DOTween's SetEase can pass another
        /// overshoot, or an amplitude and period for Elastic, and this stub takes none of these.
        /// </summary>
        const float Back = 1.70158f;

        internal static float Evaluate(Ease ease, float p)
        {
            switch (ease)
            {
                case Ease.Linear: return p;
                case Ease.InSine: return 1f - (float)Math.Cos(p * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(p * Math.PI / 2);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * p) - 1f);
                case Ease.InQuad: return In(p, 2);
                case Ease.Unset: // DOTween's default ease
                case Ease.OutQuad: return Out(p, 2);
                case Ease.InOutQuad: return InOut(p, 2);
                case Ease.InCubic: return In(p, 3);
                case Ease.OutCubic: return Out(p, 3);
                case Ease.InOutCubic: return InOut(p, 3);
                case Ease.InQuart: return In(p, 4);
                case Ease.OutQuart: return Out(p, 4);
                case Ease.InOutQuart: return InOut(p, 4);
                case Ease.InQuint: return In(p, 5);
                case Ease.OutQuint: return Out(p, 5);
                case Ease.InOutQuint: return InOut(p, 5);
                case Ease.InExpo: return p <= 0f ? 0f : (float)Math.Pow(2, 10 * (p - 1));
                case Ease.OutExpo: return p >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * p);
                case Ease.InOutExpo:
                    if (p <= 0f || p >= 1f) return p;
                    return p < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * p - 10) : 1f - 0.5f * (float)Math.Pow(2, 10 - 20 * p);
                case Ease.InCirc: return 1f - (float)Math.Sqrt(Math.Max(0f, 1f - p * p));
                case Ease.OutCirc: return (float)Math.Sqrt(Math.Max(0f, 1f - (p - 1f) * (p - 1f)));
                case Ease.InOutCirc:
                    return p < 0.5f ? 0.5f * (1f - (float)Math.Sqrt(Math.Max(0f, 1f - 4f * p * p)))
                                    : 0.5f * ((float)Math.Sqrt(Math.Max(0f, 1f - (2f * p - 2f) * (2f * p - 2f))) + 1f);
                case Ease.InElastic: return 1f - Elastic(1f - p, 0.3f);
                case Ease.OutElastic: return Elastic(p, 0.3f);
                case Ease.InOutElastic:
                    return p < 0.5f ? 0.5f * (1f - Elastic(1f - 2f * p, 0.45f)) : 0.5f * Elastic(2f * p - 1f, 0.45f) + 0.5f;
                case Ease.InBack: return p * p * ((Back + 1f) * p - Back);
                case Ease.OutBack: p -= 1f; return p * p * ((Back + 1f) * p + Back) + 1f;
                case Ease.InOutBack:
                    {
                        const float s = Back * 1.525f;
                        p *= 2f;
                        if (p < 1f) return 0.5f * p * p * ((s + 1f) * p - s);
                        p -= 2f;
                        return 0.5f * (p * p * ((s + 1f) * p + s) + 2f);
                    }
                case Ease.InBounce: return 1f - Bounce(1f - p);
                case Ease.OutBounce: return Bounce(p);
                case Ease.InOutBounce: return p < 0.5f ? 0.5f * (1f - Bounce(1f - 2f * p)) : 0.5f * Bounce(2f * p - 1f) + 0.5f;
                default: return p;
            }
        }

        static float In(float p, int n) { return (float)Math.Pow(p, n); }

        static float Out(float p, int n) { return 1f - (float)Math.Pow(1f - p, n); }

        static float InOut(float p, int n)
        {
            return p < 0.5f ? (float)Math.Pow(2, n - 1) * (float)Math.Pow(p, n) : 1f - 0.5f * (float)Math.Pow(2f - 2f * p, n);
        }

        static float Elastic(float p, float period)
        {
            if (p <= 0f || p >= 1f) return p;
            return (float)(Math.Pow(2, -10 * p) * Math.Sin((p - period / 4f) * 2 * Math.PI / period)) + 1f;
        }

        static float Bounce(float p)
        {
            if (p < 1f / 2.75f) return 7.5625f * p * p;
            if (p < 2f / 2.75f) { p -= 1.5f / 2.75f; return 7.5625f * p * p + 0.75f; }
            if (p < 2.5f / 2.75f) { p -= 2.25f / 2.75f; return 7.5625f * p * p + 0.9375f; }
            p -= 2.625f / 2.75f;
            return 7.5625f * p * p + 0.984375f;
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    /// <summary>
    /// These option structs are empty in this stub, while DOTween's carry settings such as snapping
    /// or an axis constraint.
    /// </summary>
    public struct VectorOptions { }

    public struct ColorOptions { }

    public struct QuaternionOptions { }
}
