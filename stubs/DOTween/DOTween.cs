// Replacement for DOTween (DG.Tweening): the tweens, sequences and shortcuts that src/ calls, advanced by the engine stand-in's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease
    {
        Linear,
        InQuart,
        OutBack,
        OutQuad
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public abstract class Tween
    {
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease;
        internal bool autoKill = true;
        internal bool killed;
        internal bool complete;
        internal TweenCallback onComplete;
        internal Object target;
        private float _total;
        private float _time;
        private int _loop;
        internal bool started;

        // Takes the start values the first time the tween runs.
        internal abstract void Begin();

        // p is the linear position within one loop, 0..1.
        internal abstract void Apply(float p);

        internal abstract bool TargetGone { get; }

        internal float FullDuration => loops < 0 ? float.PositiveInfinity : duration * loops;

        internal virtual void Rewind()
        {
            _total = _time = 0;
            _loop = 0;
            complete = false;
        }

        // A sequence puts its items back to their starts for the next loop.
        internal virtual void RewindItems()
        {
        }

        internal void Goto(float total) => Advance(total - _total);

        // Moves on by dt; true once every loop is done.
        internal bool Advance(float dt)
        {
            if (complete || killed) return true;
            if (!started)
            {
                started = true;
                Begin();
            }
            _total += dt;
            _time += dt;
            while (true)
            {
                float p = duration > 0 ? Math.Min(_time / duration, 1) : 1;
                Apply(loopType == LoopType.Yoyo && _loop % 2 == 1 ? 1 - p : p);
                if (_time < duration) return false;
                _loop++;
                if (loops >= 0 && _loop >= loops)
                {
                    complete = true;
                    onComplete?.Invoke();
                    return true;
                }
                _time -= duration;
                if (loopType == LoopType.Restart) RewindItems();
                if (duration <= 0) return false;
            }
        }
    }

    public class Tweener : Tween
    {
        private readonly Func<Action<float>> _begin;
        private Action<float> _apply;

        // begin reads the start values and returns what sets the value at an eased position.
        internal Tweener(Object target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            _begin = begin;
            ease = Ease.OutQuad;
            DOTween.Add(this);
        }

        internal override void Begin() => _apply = _apply ?? _begin();

        internal override void Apply(float p) => _apply(DOTween.Evaluate(ease, p));

        internal override bool TargetGone => !(target is null) && target == null;

        // Runs from the end value back to the current one, starting now.
        internal void MakeFrom()
        {
            var forward = _begin();
            _apply = e => forward(1 - e);
            _apply(0);
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<(float at, Tween tween)> _items = new List<(float at, Tween tween)>();
        private float _lastAt;

        internal Sequence()
        {
            ease = Ease.Linear;
            DOTween.Add(this);
        }

        public Sequence Append(Tween t)
        {
            _lastAt = duration;
            return Insert(duration, t);
        }

        public Sequence Join(Tween t) => Insert(_lastAt, t);

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback) =>
            Insert(duration, new Tweener(null, 0, () => _ => { }) {onComplete = callback});

        // A sequence that has started is locked: the tween is refused and runs on its own.
        private Sequence Insert(float at, Tween t)
        {
            if (started)
            {
                Debug.LogError("DOTween: a sequence that has started takes no more tweens");
                return this;
            }
            DOTween.Remove(t);
            _items.Add((at, t));
            duration = Math.Max(duration, at + t.FullDuration);
            return this;
        }

        internal override void Begin()
        {
        }

        // Each item that the sequence's time has reached runs to its own place; callbacks fire on the way.
        internal override void Apply(float p)
        {
            float time = p * duration;
            foreach (var (at, tween) in _items)
            {
                if (time >= at && !tween.complete) tween.Goto(time - at);
            }
        }

        internal override void RewindItems()
        {
            foreach (var item in _items) item.tween.Rewind();
        }

        internal override bool TargetGone => _items.Exists(i => i.tween.TargetGone);
    }

    public static class DOTween
    {
        private static readonly List<Tween> _tweens = new List<Tween>();

        public static Sequence Sequence() => new Sequence();

        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration) =>
            new Tweener(null, duration, () => e => setter(startValue * (1 - e) + endValue * e));

        internal static void Add(Tween t) => _tweens.Add(t);

        internal static void Remove(Tween t) => _tweens.Remove(t);

        internal static void Clear() => _tweens.Clear();

        internal static void Kill(Object target)
        {
            foreach (var t in _tweens)
            {
                if (ReferenceEquals(t.target, target)) t.killed = true;
            }
        }

        /// <summary>Called by the engine's frame loop once a frame.</summary>
        public static void Tick(float dt)
        {
            foreach (var t in _tweens.ToArray())
            {
                if (t.killed || t.TargetGone || t.Advance(dt) && t.autoKill) _tweens.Remove(t);
            }
        }

        internal static float Evaluate(Ease ease, float p)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return p;
                case Ease.InQuart:
                    return p * p * p * p;
                case Ease.OutBack:
                    const float s = 1.70158f;
                    p -= 1;
                    return p * p * ((s + 1) * p + s) + 1;
                default:
                    return 1 - (1 - p) * (1 - p);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        // -1 loops for ever.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T From<T>(this T t) where T : Tweener
        {
            t.MakeFrom();
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        private static Vector3 Lerp(Vector3 a, Vector3 b, float e) => a + (b - a) * e;

        private static float Lerp(float a, float b, float e) => a * (1 - e) + b * e;

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            new Tweener(t, duration, () =>
            {
                var a = t.localScale;
                return e => t.localScale = Lerp(a, endValue, e);
            });

        // Each angle takes the shorter way round.
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration) =>
            new Tweener(t, duration, () =>
            {
                var a = t.localRotation.eulerAngles;
                var d = endValue - a;
                d = new Vector3(Shortest(d.x), Shortest(d.y), Shortest(d.z));
                return e => t.localRotation = Quaternion.Euler(a + d * e);
            });

        private static float Shortest(float angle) => ((angle % 360) + 540) % 360 - 180;

        public static Tweener DOMoveY(this Transform t, float endValue, float duration) =>
            new Tweener(t, duration, () =>
            {
                float a = t.position.y;
                return e =>
                {
                    var p = t.position;
                    p.y = Lerp(a, endValue, e);
                    t.position = p;
                };
            });

        // Random offsets around the start, dying down to nothing at the end.
        public static Tweener DOShakePosition(this Transform t, float duration, float strength, int vibrato, float randomness) =>
            new Tweener(t, duration, () =>
            {
                var a = t.localPosition;
                return e => t.localPosition = a + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f)) * strength * (1 - e);
            });

        public static Tweener DOShakeRotation(this Transform t, float duration, float strength, int vibrato, float randomness) =>
            new Tweener(t, duration, () =>
            {
                var a = t.localRotation;
                return e => t.localRotation = a * Quaternion.Euler(0, 0, UnityEngine.Random.Range(-1f, 1f) * strength * (1 - e));
            });

        public static void DOKill(this Transform t) => DOTween.Kill(t);

        public static Tweener DOAnchorPosY(this RectTransform t, float endValue, float duration) =>
            new Tweener(t, duration, () =>
            {
                float a = t.anchoredPosition.y;
                return e => t.anchoredPosition = new Vector2(t.anchoredPosition.x, Lerp(a, endValue, e));
            });

        public static Tweener DOFade(this Text t, float endValue, float duration) =>
            new Tweener(t, duration, () =>
            {
                float a = t.color.a;
                return e => t.color = new Color(t.color.r, t.color.g, t.color.b, Lerp(a, endValue, e));
            });

        public static Tweener DOFade(this SpriteRenderer r, float endValue, float duration) =>
            new Tweener(r, duration, () =>
            {
                float a = r.color.a;
                return e => r.color = new Color(r.color.r, r.color.g, r.color.b, Lerp(a, endValue, e));
            });
    }
}
