// Replacement of DOTween (DG.Tweening): tweens, tweeners and sequences. A tween is placed at a time of its whole
// length (loops included) by Goto; a root tween advances by the frame's time, a sequence places its items.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal const float Epsilon = 1e-5f;

        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal Object target;         // what DOKill looks for; when it is destroyed the tween ends silently
        internal Sequence parent;       // set once the tween is put into a sequence
        internal int baseIncrement;     // loops done by an Incremental parent
        internal double elapsed;        // a root tween's playing time
        internal bool started, completed, killed;
        internal bool landed;           // a zero-length tween that was applied at creation

        internal Tween() { }

        // One loop.
        internal abstract float Duration { get; }

        // The whole length; inside a sequence infinite loops count as one.
        internal float Full
        {
            get
            {
                float d = Duration;
                if (d <= 0f) return 0f;
                if (loops < 0) return parent == null ? float.PositiveInfinity : d;
                return d * loops;
            }
        }

        internal bool TargetLost { get { return !ReferenceEquals(target, null) && target == null; } }

        internal abstract void Startup();

        // p: time in the loop with Yoyo applied (-1: before the start). False when a target is gone.
        internal abstract bool Render(int loop, float p);

        internal virtual void ResetPass() { }

        // Places the tween at time t of its whole length (t < 0: before it starts).
        internal bool Goto(float t)
        {
            if (TargetLost) return false;
            if (!started)
            {
                started = true;
                Startup();
            }
            if (t < 0f) return Render(0, -1f);
            float d = Duration, full = Full;
            int loop;
            float p;
            if (d <= 0f) { loop = 0; p = 0f; }
            else if (t >= full) { loop = Math.Max(loops, 1) - 1; p = d; }
            else
            {
                loop = (int)(t / d);
                p = Math.Min(t - loop * d, d);
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1) p = d - p;
            return Render(loop, p);
        }

        // A root tween's frame.
        internal void Advance(float dt)
        {
            elapsed += dt;
            float full = Full;
            bool done = elapsed >= full - Epsilon;
            if (!Goto(done ? full : (float)elapsed)) { killed = true; return; }
            if (done && !killed) Complete();
        }

        internal void Complete()
        {
            completed = true;
            killed = true;
            Fire(onComplete);
        }

        internal static void Fire(TweenCallback cb)
        {
            if (cb != null) Engine.Guard(null, () => { cb(); return 0; }, 0);
        }
    }

    public abstract class Tweener : Tween
    {
        internal float duration;

        internal Tweener() { }

        internal override float Duration { get { return duration; } }

        // f: eased progress 0..1, plus the loops done so far when incremental.
        internal abstract void Apply(float f);

        internal override bool Render(int loop, float p)
        {
            float f = p <= 0f ? (p < 0f || duration > 0f ? 0f : 1f) : p >= duration ? 1f : Eases.Evaluate(ease, p / duration);
            Apply(f + (loopType == LoopType.Incremental ? loop : 0) + baseIncrement);
            return true;
        }
    }
}

namespace DG.Tweening.Core
{
    // T1 is the property's type, T2 the tweened value's type.
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        internal Func<T2> getter;
        internal Action<T2> setter;
        internal Func<T2, T2> makeEnd;          // the end value, from the start value read when the tween first runs
        internal Func<T2, T2, float, T2> lerp;
        T2 start, end;

        internal TweenerCore() { }

        internal override void Startup()
        {
            start = getter();
            end = makeEnd(start);
        }

        internal override void Apply(float f) { setter(lerp(start, end, f)); }
    }
}

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        struct Item
        {
            public float at;
            public Tween tween;
            public TweenCallback callback;
        }

        readonly List<Item> items = new List<Item>();   // by start time; equal times keep their order
        float tail;                                    // the end of the last AppendInterval
        internal float lastStart;                      // where Join puts a tween
        int curLoop = -1;
        float pos = -1f;                               // the eased time reached in the current loop

        internal Sequence() { ease = Ease.Linear; }

        internal override float Duration
        {
            get
            {
                float d = tail;
                foreach (Item i in items) d = Math.Max(d, i.at + (i.tween == null ? 0f : i.tween.Full));
                return d;
            }
        }

        internal void Add(float at, Tween t, TweenCallback cb)
        {
            if (t != null)
            {
                if (t.parent != null || t == this || t.killed) return;   // a finished tween can't be added
                // A zero-length tween applied at creation lands again when the sequence reaches it.
                if (t.landed) t.Goto(-1f);
                t.landed = false;
                t.started = false;
                t.elapsed = 0;
                t.parent = this;
            }
            int k = items.Count;
            while (k > 0 && items[k - 1].at > at) k--;
            items.Insert(k, new Item { at = at, tween = t, callback = cb });
            lastStart = at;
        }

        internal void AddInterval(float interval)
        {
            lastStart = Duration;
            tail = lastStart + interval;
        }

        internal override void Startup() { ResetPass(); }

        internal override void ResetPass()
        {
            curLoop = -1;
            pos = -1f;
            foreach (Item i in items) if (i.tween != null) i.tween.ResetPass();
        }

        bool Backward(int loop) { return loopType == LoopType.Yoyo && loop % 2 == 1; }

        int Increment { get { return (loopType == LoopType.Incremental ? curLoop : 0) + baseIncrement; } }

        internal override bool Render(int loop, float p)
        {
            float d = Duration;
            if (curLoop < 0) Begin(0);
            if (loop < curLoop) { MoveTo(-1f); curLoop = 0; pos = -1f; }
            // Loops passed over since the last frame run to their ends, callbacks included.
            for (int guard = 0; curLoop < loop; guard++)
            {
                if (guard < 1000)
                {
                    if (!MoveTo(Backward(curLoop) ? 0f : d)) return false;
                    if (killed) return true;
                }
                Begin(guard < 1000 ? curLoop + 1 : loop);
            }
            float e = p < 0f ? -1f : d <= 0f ? 0f : p >= d ? d : Math.Max(0f, Math.Min(d, d * Eases.Evaluate(ease, p / d)));
            return MoveTo(e);
        }

        void Begin(int loop)
        {
            if (curLoop >= 0 && loopType == LoopType.Restart) MoveTo(-1f);   // rewind to the start values
            foreach (Item i in items) if (i.tween != null) i.tween.ResetPass();
            curLoop = loop;
            pos = Backward(loop) ? float.MaxValue : -1f;
        }

        // Moves the sequence's time to e: forward runs the items reached in order (callbacks too), backward
        // takes the started items back.
        bool MoveTo(float e)
        {
            float from = pos;
            pos = e;
            if (e >= from)
            {
                for (int k = 0; k < items.Count; k++)
                {
                    Item i = items[k];
                    if (i.at > e + Epsilon) break;
                    if (i.tween == null)
                    {
                        if (i.at > from + Epsilon) Fire(i.callback);
                    }
                    else
                    {
                        float full = i.tween.Full;
                        if (i.at + full <= from) continue;
                        i.tween.baseIncrement = Increment;
                        if (!i.tween.Goto(e - i.at)) return false;
                        if (e - i.at >= full) Fire(i.tween.onComplete);
                    }
                    if (killed) return true;
                }
            }
            else
            {
                for (int k = items.Count - 1; k >= 0; k--)
                {
                    Item i = items[k];
                    if (i.tween == null || !i.tween.started || i.at > from || i.at + i.tween.Full < e) continue;
                    i.tween.baseIncrement = Increment;
                    if (!i.tween.Goto(e - i.at)) return false;
                }
            }
            return true;
        }
    }
}
