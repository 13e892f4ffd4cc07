// Replacement of DOTween (DG.Tweening): the shortcuts that make tweens (transform, material, UI, sprite) and the
// extension methods that set them up and control them.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Make.Vector(target, duration, () => target.localScale, v => target.localScale = v, s => endValue);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleX(this Transform target, float endValue, float duration)
        {
            return Make.Axis(target, 0, endValue, duration, false, () => target.localScale, v => target.localScale = v);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleY(this Transform target, float endValue, float duration)
        {
            return Make.Axis(target, 1, endValue, duration, false, () => target.localScale, v => target.localScale = v);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Make.Axis(target, 0, endValue, duration, snapping, () => target.localPosition, v => target.localPosition = v);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Make.Axis(target, 1, endValue, duration, snapping, () => target.localPosition, v => target.localPosition = v);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Make.Axis(target, 1, endValue, duration, snapping, () => target.position, v => target.position = v);
        }

        // Tweens the world euler angles; Fast takes the shortest way on each axis.
        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // In this stub, WorldAxisAdd and LocalAxisAdd add endValue to the start's euler angles
            // and lerp between the two. DOTween instead turns the start rotation about the world
            // axes or the object's own axes, which generally gives a different path and end.
            TweenerCore<Quaternion, Vector3, QuaternionOptions> t = new TweenerCore<Quaternion, Vector3, QuaternionOptions>
            {
                getter = () => target.eulerAngles,
                setter = v => target.rotation = Quaternion.Euler(v),
                makeEnd = s => mode == RotateMode.FastBeyond360 ? endValue : mode == RotateMode.Fast ? Make.Shortest(s, endValue) : s + endValue,
                lerp = Make.Lerp
            };
            return Make.Play(t, target, duration);
        }

        // Additive: each frame adds the change since the last one, so several at once sum up.
        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
        {
            Vector3 last = Vector3.zero;
            return Make.Vector(target, duration, () => last = Vector3.zero,
                v => { target.localPosition = target.localPosition + (v - last); last = v; }, s => byValue, snapping);
        }

        public static Tweener DOBlendableLocalRotateBy(this Transform target, Vector3 byValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Make.RotateBy(target, true, byValue, duration, mode);
        }

        public static Tweener DOBlendableRotateBy(this Transform target, Vector3 byValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Make.RotateBy(target, false, byValue, duration, mode);
        }

        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            return Make.Jump(target, false, endValue, jumpPower, numJumps, duration, snapping);
        }

        public static Sequence DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            return Make.Jump(target, true, endValue, jumpPower, numJumps, duration, snapping);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Material target, float endValue, float duration)
        {
            return Make.Fade(target, endValue, duration, () => target.color, c => target.color = c);
        }

        // Kills every playing tween whose target is this component; returns how many.
        public static int DOKill(this Component target, bool complete = false)
        {
            int count = 0;
            foreach (Tween t in TweenManager.Roots())
            {
                if (t.killed || t.parent != null || !ReferenceEquals(t.target, target)) continue;
                t.Kill(complete);
                count++;
            }
            return count;
        }
    }

    public static class DOTweenModuleUI
    {
        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Image target, float endValue, float duration)
        {
            return Make.Fade(target, endValue, duration, () => target.color, c => target.color = c);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Text target, float endValue, float duration)
        {
            return Make.Fade(target, endValue, duration, () => target.color, c => target.color = c);
        }
    }

    public static class DOTweenModuleSprite
    {
        public static TweenerCore<Color, Color, ColorOptions> DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Make.Fade(target, endValue, duration, () => target.color, c => target.color = c);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static Sequence Append(this Sequence s, Tween t)
        {
            if (s != null && t != null) s.Add(s.Duration, t, null);
            return s;
        }

        public static Sequence Join(this Sequence s, Tween t)
        {
            if (s != null && t != null) s.Add(s.lastStart, t, null);
            return s;
        }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            if (s != null && t != null) s.Add(atPosition, t, null);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            if (s != null) s.AddInterval(interval);
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            if (s != null && callback != null) s.Add(s.Duration, null, callback);
            return s;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null) t.ease = ease;
            return t;
        }

        // -1: infinite.
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            if (t != null) t.loops = loops < 0 ? -1 : Math.Max(loops, 1);
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t != null) t.loopType = loopType;
            return t.SetLoops(loops);
        }
    }

    public static class TweenExtensions
    {
        public static bool IsActive(this Tween t)
        {
            return t != null && !t.killed && (t.parent == null || t.parent.IsActive());
        }

        // complete = false leaves the values where they are and skips the callbacks left; true jumps to the end and
        // runs OnComplete. A tween inside a sequence is the sequence's to control.
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed || t.parent != null) return;
            if (complete && t.Goto(t.loops < 0 ? (float)t.elapsed : t.Full)) t.Complete();
            t.killed = true;
        }
    }

    // The tween makers behind the shortcuts.
    internal static class Make
    {
        // Autoplay; a zero-length tween is applied at once (its OnComplete waits for the next update).
        internal static T Play<T>(T t, Object target, float duration) where T : Tweener
        {
            t.target = target;
            t.duration = duration;
            TweenManager.Add(t);
            if (duration <= 0f && t.Goto(0f)) t.landed = true;
            return t;
        }

        internal static Vector3 Lerp(Vector3 a, Vector3 b, float f) { return f == 1f ? b : a + (b - a) * f; }

        static Color Lerp(Color a, Color b, float f)
        {
            return f == 1f ? b : new Color(a.r + (b.r - a.r) * f, a.g + (b.g - a.g) * f, a.b + (b.b - a.b) * f, a.a + (b.a - a.a) * f);
        }

        static Vector3 Round(Vector3 v)
        {
            return new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z));
        }

        internal static TweenerCore<Vector3, Vector3, VectorOptions> Vector(Object target, float duration, Func<Vector3> get,
            Action<Vector3> set, Func<Vector3, Vector3> makeEnd, bool snapping = false)
        {
            TweenerCore<Vector3, Vector3, VectorOptions> t = new TweenerCore<Vector3, Vector3, VectorOptions>
            {
                getter = get,
                setter = snapping ? v => set(Round(v)) : set,
                makeEnd = makeEnd,
                lerp = Lerp
            };
            return Play(t, target, duration);
        }

        static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }

        static Vector3 With(Vector3 v, int axis, float value)
        {
            if (axis == 0) v.x = value; else if (axis == 1) v.y = value; else v.z = value;
            return v;
        }

        // One axis only: the others keep what other code writes meanwhile.
        internal static TweenerCore<Vector3, Vector3, VectorOptions> Axis(Transform target, int axis, float endValue, float duration,
            bool snapping, Func<Vector3> get, Action<Vector3> set)
        {
            return Vector(target, duration, get, v => set(With(get(), axis, Get(v, axis))), s => With(s, axis, endValue), snapping);
        }

        // Per axis, the end angle nearest to the start (a half turn goes forward).
        internal static Vector3 Shortest(Vector3 from, Vector3 to)
        {
            Vector3 d = to - from;
            return from + new Vector3(Wrap(d.x), Wrap(d.y), Wrap(d.z));
        }

        static float Wrap(float a)
        {
            a %= 360f;
            if (a > 180f) a -= 360f;
            else if (a <= -180f) a += 360f;
            return a;
        }

        // Additive rotation: LocalAxisAdd turns about the object's own axes, the other modes about the parent's
        // (local) or the world's axes.
        internal static Tweener RotateBy(Transform target, bool local, Vector3 byValue, float duration, RotateMode mode)
        {
            Vector3 last = Vector3.zero;
            return Vector(target, duration, () => last = Vector3.zero, v =>
            {
                Quaternion undo = Quaternion.Inverse(Quaternion.Euler(last)), step = Quaternion.Euler(v);
                Quaternion q = local ? target.localRotation : target.rotation;
                q = mode == RotateMode.LocalAxisAdd ? Quaternion.Mul(Quaternion.Mul(q, undo), step) : Quaternion.Mul(step, Quaternion.Mul(undo, q));
                if (local) target.localRotation = q; else target.rotation = q;
                last = v;
            }, s => byValue);
        }

        // x and z go straight to the end; y also rises jumpPower and falls back, numJumps times.
        internal static Sequence Jump(Transform target, bool local, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping)
        {
            int jumps = Math.Max(numJumps, 1);
            TweenerCore<Vector3, Vector3, VectorOptions> hop = new TweenerCore<Vector3, Vector3, VectorOptions>
            {
                getter = () => local ? target.localPosition : target.position,
                setter = v =>
                {
                    if (snapping) v = Round(v);
                    if (local) target.localPosition = v; else target.position = v;
                },
                makeEnd = s => endValue,
                lerp = (a, b, f) =>
                {
                    Vector3 v = Lerp(a, b, f);
                    float h = f * jumps;
                    h -= (float)Math.Floor(h);
                    v.y += jumpPower * 4f * h * (1f - h);
                    return v;
                },
                ease = Ease.Linear
            };
            Play(hop, target, duration);
            Sequence jump = DOTween.Sequence();
            jump.target = target;
            return jump.Append(hop);
        }

        // Alpha only: the colour's other channels keep what other code writes meanwhile.
        internal static TweenerCore<Color, Color, ColorOptions> Fade(Object target, float endValue, float duration, Func<Color> get, Action<Color> set)
        {
            TweenerCore<Color, Color, ColorOptions> t = new TweenerCore<Color, Color, ColorOptions>
            {
                getter = get,
                setter = c =>
                {
                    Color now = get();
                    now.a = c.a;
                    set(now);
                },
                makeEnd = s =>
                {
                    s.a = endValue;
                    return s;
                },
                lerp = Lerp
            };
            return Play(t, target, duration);
        }
    }
}
