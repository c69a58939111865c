// Stand-in for DG.Tweening (DOTween): Tween, Tweener, TweenCallback, DOLocalMoveZ, OnComplete, Kill; tweens advance on EngineLoop.OnFrame
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal object target;
        internal float duration, elapsed;
        internal TweenCallback onComplete;
        internal bool active = true;

        internal abstract void Apply(float eased);
        public bool IsActive() { return active; }
    }

    /// <summary>A float tween between a start taken at creation and an end value, with DOTween's default OutQuad ease.</summary>
    public class Tweener : Tween
    {
        private readonly float _from, _to;
        private readonly Action<float> _setter;

        internal Tweener(object target, float from, float to, float duration, Action<float> setter)
        {
            this.target = target;
            _from = from;
            _to = to;
            this.duration = duration;
            _setter = setter;
            DOTween.Add(this);
        }

        internal override void Apply(float eased) { _setter(_from + (_to - _from) * eased); }
    }

    public static class DOTween
    {
        private static readonly List<Tween> Running = new List<Tween>();
        private static bool _hooked;

        internal static void Add(Tween t)
        {
            if (!_hooked) { EngineLoop.OnFrame += Update; EngineLoop.OnReset += Running.Clear; _hooked = true; }
            Running.Add(t);
        }

        /// <summary>One step by Time.deltaTime. A tween whose target was destroyed is dropped silently; a throwing OnComplete is logged.</summary>
        private static void Update()
        {
            foreach (var t in Running.ToArray())
            {
                if (!t.active) continue;
                if (t.target is UnityEngine.Object o && o == null) { Kill(t, false); continue; }
                t.elapsed += Time.deltaTime;
                float p = t.duration <= 0f ? 1f : Math.Min(1f, t.elapsed / t.duration);
                t.Apply(p * (2f - p));
                if (p >= 1f) Kill(t, true);
            }
        }

        internal static void Kill(Tween t, bool complete)
        {
            if (!t.active) return;
            t.active = false;
            Running.Remove(t);
            if (!complete || t.onComplete == null) return;
            try { t.onComplete(); }
            catch (Exception e) { EngineLoop.Exceptions.Add(e); Debug.LogException(e); }
        }

        public static int KillAll(bool complete = false)
        {
            var all = Running.ToArray();
            foreach (var t in all) Kill(t, complete);
            return all.Length;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            // The start z is read now, when the tween is made, whereas DOTween reads it when the
            // tween starts playing, so a move made in between is treated differently.
            return new Tweener(target, target.localPosition.z, endValue, duration, z =>
            {
                var p = target.localPosition;
                target.localPosition = new Vector3(p.x, p.y, snapping ? (float)Math.Round(z) : z);
            });
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Stops the tween; with complete, it jumps to the end and calls OnComplete.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (complete && t.active && !(t.target is UnityEngine.Object o && o == null)) t.Apply(1f);
            DOTween.Kill(t, complete);
        }
    }
}
