// Stand-in for the DOTween plug-in (DG.Tweening): the called shortcuts and settings. Tweens move
// the transform over the frames the engine stand-in runs, with ease and delay, and end on the target.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Only these four eases exist here, while DOTween's Ease has many more; Eased uses the OutQuad
    /// curve for anything it does not match.
    /// </summary>
    public enum Ease { Linear, InOutSine, OutQuad, OutBack }

    public class Tween
    {
        internal Transform target;
        internal Func<Vector3> getter;
        internal Action<Vector3> setter;
        internal Vector3 from, to;
        internal float duration, delay, elapsed;
        internal bool snapping, started, autoKill = true;
        internal Ease ease = Ease.OutQuad;

        internal float Eased(float p)
        {
            switch (ease)
            {
                case Ease.Linear: return p;
                case Ease.InOutSine: return (float)(-0.5 * (Math.Cos(Math.PI * p) - 1));
                case Ease.OutBack: { const float s = 1.70158f; float q = p - 1; return q * q * ((s + 1) * q + s) + 1; }
                default: return -p * (p - 2);
            }
        }
    }

    public class Tweener : Tween { }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        /// <summary>
        /// The flag is only stored: TweenManager.Update drops every tween that reaches its end
        /// whatever autoKill says, whereas DOTween keeps a tween with autoKill off alive after it
        /// completes.
        /// </summary>
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            return TweenManager.To(t, () => t.position, v => t.position = v, endValue, duration, snapping);
        }
        public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false)
        {
            return TweenManager.To(t, () => new Vector3(0, t.position.y, 0), v => t.position = new Vector3(t.position.x, v.y, t.position.z), new Vector3(0, endValue, 0), duration, snapping);
        }
        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            return TweenManager.To(t, () => t.localPosition, v => t.localPosition = v, endValue, duration, snapping);
        }
        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false)
        {
            return TweenManager.To(t, () => new Vector3(t.localPosition.x, 0, 0), v => t.localPosition = new Vector3(v.x, t.localPosition.y, t.localPosition.z), new Vector3(endValue, 0, 0), duration, snapping);
        }
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return TweenManager.To(t, () => t.localScale, v => t.localScale = v, endValue, duration, false);
        }
        public static Tweener DOScale(this Transform t, float endValue, float duration)
        {
            return t.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }
        /// <summary>Ends the target's tweens where they stand; returns how many.</summary>
        public static int DOKill(this Component target)
        {
            // DOTween's DOKill takes an optional complete flag that jumps tweens to their end
            // values; this one has none, so killed tweens always stay where they were left.
            return TweenManager.tweens.RemoveAll(t => t.target == target.transform);
        }
    }

    /// <summary>Runs the tweens; the engine stand-in calls Update once a frame.</summary>
    public static class TweenManager
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        internal static Tweener To(Transform target, Func<Vector3> getter, Action<Vector3> setter, Vector3 to, float duration, bool snapping)
        {
            var t = new Tweener { target = target, getter = getter, setter = setter, to = to, duration = duration, snapping = snapping };
            tweens.Add(t);
            return t;
        }

        internal static void Update(float dt)
        {
            foreach (Tween t in tweens.ToList())
            {
                if (!t.target) { tweens.Remove(t); continue; }
                t.elapsed += dt;
                if (t.elapsed < t.delay) continue;
                if (!t.started) { t.started = true; t.from = t.getter(); }
                float p = t.duration <= 0 ? 1 : Math.Min(1, (t.elapsed - t.delay) / t.duration);
                Vector3 v = p >= 1 ? t.to : t.from + (t.to - t.from) * t.Eased(p);
                if (t.snapping) v = new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z));
                t.setter(v);
                // A tween kept alive (autoKill off) could only be restarted, which nothing asks for.
                if (p >= 1) tweens.Remove(t);
            }
        }
    }
}
