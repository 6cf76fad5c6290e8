// Stand-in for DOTween's DOTween class: the tween manager. Holds the live tweens and steps them once per
// frame from the player loop (UnityEngine.EngineHost system), with the defaults and the global
// To/PauseAll/PlayAll/Kill calls src/ uses. Like DOTween's safe mode, a tween whose target was destroyed
// is dropped silently, and a tween whose callback throws is logged and killed.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Ease defaultEaseType = Ease.OutQuad;
        public static bool defaultTimeScaleIndependent;

        static readonly List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            EngineHost.AddSystem(Tick, Busy, Reset);
        }

        /// <summary>
        /// Init does nothing in this stub and ignores both arguments, while DOTween's own Init sets
        /// up its engine and applies the recycling and safe-mode options passed in.
        /// </summary>
        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null)
        {
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(null, () => new Vector3(getter(), 0f, 0f), v => setter(v.x), new Vector3(endValue, 0f, 0f), duration, false);
        }

        public static int PauseAll()
        {
            int n = 0;
            foreach (Tween t in tweens)
                if (!t.killed && t.playing) { t.playing = false; n++; }
            return n;
        }

        public static int PlayAll()
        {
            int n = 0;
            foreach (Tween t in tweens)
                if (!t.killed && !t.playing) { t.playing = true; n++; }
            return n;
        }

        // Kills the tweens whose id or target is targetOrId.
        public static int Kill(object targetOrId, bool complete = false)
        {
            if (targetOrId == null) return 0;
            return KillWhere(t => Equals(t.id, targetOrId) || ReferenceEquals(t.target, targetOrId), complete);
        }

        internal static int KillTarget(object target, bool complete)
        {
            return KillWhere(t => ReferenceEquals(t.target, target), complete);
        }

        internal static Tweener Add(object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 end, float duration, bool snapping)
        {
            var t = new Tweener(target, getter, setter, end, duration, snapping);
            tweens.Add(t);
            return t;
        }

        static int KillWhere(Predicate<Tween> match, bool complete)
        {
            int n = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed || !match(t)) continue;
                n++;
                if (complete && !t.TargetDestroyed)
                    Run(t, () => t.Complete());
                t.killed = true;
            }
            tweens.RemoveAll(t => t.killed);
            return n;
        }

        static void Tick()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed || !t.playing) continue;
                if (t.TargetDestroyed) { t.killed = true; continue; }
                float dt = t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
                Run(t, () => t.Update(dt));
            }
            tweens.RemoveAll(t => t.killed);
        }

        static void Run(Tween t, Action step)
        {
            try
            {
                step();
            }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween: a tween callback threw (" + e.GetType().Name + ": " + e.Message + "); the tween was killed");
                t.killed = true;
            }
        }

        static bool Busy()
        {
            foreach (Tween t in tweens)
                if (!t.killed && t.playing && t.loops >= 0) return true;
            return false;
        }

        static void Reset()
        {
            foreach (Tween t in tweens) t.killed = true;
            tweens.Clear();
            defaultEaseType = Ease.OutQuad;
            defaultTimeScaleIndependent = false;
        }
    }
}
