// Stand-in for DOTween's Tween and Tweener: one tween of a value (a float or a Vector3, kept as a Vector3)
// from the value read when it starts (after its delay) to an end value, with ease, loops and callbacks.
// Stepped by DOTween's player-loop system (DOTween.cs).
using System;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal object target;
        internal object id;
        internal Ease ease;
        internal float delay;
        internal int loops = 1;            // -1 = infinite
        internal LoopType loopType = LoopType.Restart;
        internal TweenCallback onComplete;
        internal TweenCallback onStepComplete;
        internal bool unscaled;
        internal bool playing = true;
        internal bool killed;

        internal bool TargetDestroyed => target is UnityEngine.Object o && o == null;

        internal abstract void Update(float dt);
        internal abstract void Complete();
    }

    public sealed class Tweener : Tween
    {
        readonly Func<Vector3> getter;
        readonly Action<Vector3> setter;
        readonly Vector3 end;
        readonly float duration;
        readonly bool snapping;
        Vector3 start;
        bool started;
        double elapsed;
        int completedLoops;

        internal Tweener(object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 end, float duration, bool snapping)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.end = end;
            this.duration = duration;
            this.snapping = snapping;
            ease = DOTween.defaultEaseType;
            unscaled = DOTween.defaultTimeScaleIndependent;
        }

        internal override void Update(float dt)
        {
            if (!started)
            {
                if (delay > dt + 1e-6f) { delay -= dt; return; }
                dt = Math.Max(0f, dt - delay);
                delay = 0;
                Start();
            }
            elapsed += dt;
            int loopsNow = duration > 0 ? (int)(elapsed / duration + 1e-6) : completedLoops + 1;
            bool finished = loops >= 0 && loopsNow >= loops;
            if (finished)
                Apply(loops - 1, 1f);
            else
                Apply(loopsNow, duration > 0 ? (float)Math.Max(0.0, elapsed / duration - loopsNow) : 1f);

            // One OnStepComplete per update in which at least one loop ended.
            if (loopsNow > completedLoops)
            {
                completedLoops = finished ? loops : loopsNow;
                onStepComplete?.Invoke();
                if (killed) return;
            }
            if (finished)
            {
                killed = true;
                onComplete?.Invoke();
            }
        }

        internal override void Complete()
        {
            if (!started) Start();
            Apply(loops > 0 ? loops - 1 : 0, 1f);
            killed = true;
            onComplete?.Invoke();
        }

        void Start()
        {
            started = true;
            start = getter();
        }

        // Sets the value at position t (0..1) of loop number `loop` (0-based).
        void Apply(int loop, float t)
        {
            bool backwards = loopType == LoopType.Yoyo && loop % 2 == 1;
            float k = Evaluate(ease, backwards ? 1f - t : t);
            Vector3 v = new Vector3(
                start.x + (end.x - start.x) * k,
                start.y + (end.y - start.y) * k,
                start.z + (end.z - start.z) * k);
            if (snapping)
                v = new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z));
            setter(v);
        }

        // Standard easing curves (Penner's equations).
        static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            const float s = 1.70158f;
            float u = t - 1f;
            switch (ease)
            {
                case Ease.InBack: return t * t * ((s + 1f) * t - s);
                case Ease.OutBack: return u * u * ((s + 1f) * u + s) + 1f;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return u * u * u + 1f;
                case Ease.InCirc: return 1f - MathF.Sqrt(1f - t * t);
                case Ease.OutCirc: return MathF.Sqrt(1f - u * u);
                case Ease.OutExpo: return 1f - MathF.Pow(2f, -10f * t);
                case Ease.OutQuad: return -t * (t - 2f);
                case Ease.OutQuart: return 1f - u * u * u * u;
                case Ease.OutBounce:
                    if (t < 1f / 2.75f) return 7.5625f * t * t;
                    if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
                default: return t;
            }
        }
    }
}
