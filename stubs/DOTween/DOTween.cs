// Stand-in for DOTween (DG.Tweening): the tweens the game makes (DOLocalMoveX with an ease) and the id tweens it plays and rewinds (with the event a scene calls on their completion), advanced on the engine's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, OutQuad, OutElastic }

    public abstract class Tween
    {
        internal object id;
        internal UnityEngine.Object target;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad; // DOTween's default ease
        internal bool playing = true, autoKill = true, started;
        internal Action onComplete;

        internal abstract void Begin();
        internal abstract void Apply(float eased);
        internal void Show() => Apply(EaseCurve.Evaluate(ease, duration > 0f ? elapsed / duration : 1f));
    }

    public class Tweener : Tween
    {
        readonly Func<float> get;
        readonly Action<float> set;
        readonly float end;
        float from;

        internal Tweener(UnityEngine.Object target, Func<float> get, Action<float> set, float end, float duration)
        {
            this.target = target;
            this.get = get;
            this.set = set;
            this.end = end;
            this.duration = duration;
            DOTween.Add(this);
        }
        internal override void Begin() => from = get();
        internal override void Apply(float eased) => set(from + (end - from) * eased);
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static int lastFrame;

        internal static void Add(Tween t)
        {
            if (Time.frameCount < lastFrame) tweens.Clear(); // the host reset the engine: its tweens went with it
            lastFrame = Time.frameCount;
            EngineHost.Frame -= Update;
            EngineHost.Frame += Update;
            tweens.Add(t);
        }

        // For the host: makes a tween an id tween as a DOTweenAnimation in the inspector would (no autoplay, no autokill), for Play/Rewind to address.
        public static T Register<T>(T tween, object id) where T : Tween
        {
            tween.id = id;
            tween.playing = tween.autoKill = false;
            return tween;
        }

        // Plays the tweens with this id that are paused and not complete; returns how many.
        public static int Play(object id)
        {
            int n = 0;
            foreach (var t in Find(id))
                if (!t.playing && t.elapsed < t.duration) { t.playing = true; n++; }
            return n;
        }

        // Sends the tweens with this id back to their start and pauses them; returns how many moved or stopped. No tween here has a delay.
        public static int Rewind(object id, bool includeDelay = true)
        {
            int n = 0;
            foreach (var t in Find(id))
            {
                if (t.playing || t.elapsed > 0f) n++;
                t.playing = false;
                t.elapsed = 0f;
                if (t.started) t.Show();
            }
            return n;
        }

        static List<Tween> Find(object id)
        {
            tweens.RemoveAll(t => !t.target);
            return tweens.FindAll(t => Equals(t.id, id));
        }

        static void Update()
        {
            lastFrame = Time.frameCount;
            foreach (var t in tweens.ToArray())
            {
                if (!t.target) { tweens.Remove(t); continue; } // its object was destroyed: DOTween's safe mode kills the tween
                if (!t.playing || !tweens.Contains(t)) continue;
                try
                {
                    if (!t.started) { t.started = true; t.Begin(); }
                    t.elapsed = Math.Min(t.duration, t.elapsed + Time.deltaTime);
                    t.Show();
                    if (t.elapsed >= t.duration)
                    {
                        t.playing = false;
                        if (t.autoKill) tweens.Remove(t);
                        t.onComplete?.Invoke();
                    }
                }
                catch (Exception e) { tweens.Remove(t); Debug.LogException(e); }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration) =>
            new Tweener(target, () => target.localPosition.x, x =>
            {
                var p = target.localPosition;
                p.x = x;
                target.localPosition = p;
            }, endValue, duration);
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, Action action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    static class EaseCurve
    {
        internal static float Evaluate(Ease ease, float k)
        {
            switch (ease)
            {
                case Ease.Linear: return k;
                case Ease.OutQuad: return -k * (k - 2f);
                default: // OutElastic, period 0.3
                    if (k <= 0f || k >= 1f) return k <= 0f ? 0f : 1f;
                    const float p = 0.3f;
                    return (float)(Math.Pow(2, -10 * k) * Math.Sin((k - p / 4f) * (2 * Math.PI) / p) + 1);
            }
        }
    }
}
