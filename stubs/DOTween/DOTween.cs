// Stand-in for DOTween (DG.Tweening): a small working tween engine for the calls the game's scripts
// make, advanced by the engine stand-in's frame loop. Not DOTween's code.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease
    {
        OutQuad,
        Linear
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    /// <summary>
    /// Reads its start value when it starts (after its delay), ends exactly on its end value, then
    /// calls OnComplete once. A tween whose target is destroyed is killed.
    /// </summary>
    public class Tween
    {
        readonly UnityEngine.Object target;
        readonly float duration;
        readonly Func<Action<float>> begin;
        Action<float> apply;
        Action onComplete;
        float delay, elapsed;
        int loops = 1;
        LoopType loopType;
        Ease ease = Ease.OutQuad;
        /// <summary>
        /// Only Sequence reads this flag: a plain tween leaves the running list once it is done
        /// whatever the flag holds, whereas DOTween keeps a tween with autokill off so that it can
        /// be replayed.
        /// </summary>
        internal bool autoKill = true;

        /// <param name="begin">Reads the start value and returns the setter for a progress from 0 to 1.</param>
        internal Tween(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            DOTween.running.Add(this);
        }

        public Tween OnComplete(Action action)
        {
            onComplete = action;
            return this;
        }

        public Tween SetDelay(float seconds)
        {
            delay = seconds;
            return this;
        }

        public Tween SetEase(Ease value)
        {
            ease = value;
            return this;
        }

        /// <param name="count">-1 loops for ever.</param>
        public Tween SetLoops(int count, LoopType type)
        {
            loops = count;
            loopType = type;
            return this;
        }

        public Tween SetAutoKill(bool value)
        {
            autoKill = value;
            return this;
        }

        /// <summary>True once the tween has ended.</summary>
        internal virtual bool Advance(float dt)
        {
            if (!(target is null) && target == null) return true;
            elapsed += dt;
            if (elapsed < delay) return false;
            apply ??= begin();
            float t = (elapsed - delay) / duration;
            int loop = (int)t;
            float p = t - loop;
            bool done = loops >= 0 && loop >= loops;
            if (done)
            {
                loop = loops - 1;
                p = 1;
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1) p = 1 - p;
            apply(ease == Ease.Linear ? p : 1 - (1 - p) * (1 - p));
            if (done) onComplete?.Invoke();
            return done;
        }
    }

    /// <summary>Appended tweens play one after another, also when earlier ones have already finished.</summary>
    public class Sequence : Tween
    {
        readonly Queue<Tween> queue = new Queue<Tween>();

        internal Sequence() : base(null, 0, null)
        {
        }

        public Sequence Append(Tween tween)
        {
            DOTween.running.Remove(tween);
            queue.Enqueue(tween);
            return this;
        }

        /// <summary>
        /// The sequence's own delay, loops, ease and OnComplete are never used here, whereas
        /// DOTween applies them to a Sequence; each child tween gets at most one frame's time and
        /// starts only after the one before it has finished.
        /// </summary>
        internal override bool Advance(float dt)
        {
            if (queue.Count > 0 && queue.Peek().Advance(dt)) queue.Dequeue();
            return autoKill && queue.Count == 0;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> running = new List<Tween>();

        public static Sequence Sequence() => new Sequence();

        public static Tween To(Action<float> setter, float startValue, float endValue, float duration) =>
            new Tween(null, duration, () => p => setter(startValue * (1 - p) + endValue * p));

        public static void KillAll() => running.Clear();

        internal static void Tick(float dt)
        {
            foreach (var tween in running.ToArray())
            {
                if (running.Contains(tween) && tween.Advance(dt)) running.Remove(tween);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOLocalMove(this Transform t, Vector3 endValue, float duration) =>
            new Tween(t, duration, () =>
            {
                var from = t.localPosition;
                return p => t.localPosition = Vector3.Lerp(from, endValue, p);
            });

        public static Tween DOLocalMoveX(this Transform t, float endValue, float duration) => Axis(t, 0, endValue, duration);

        public static Tween DOLocalMoveY(this Transform t, float endValue, float duration) => Axis(t, 1, endValue, duration);

        public static Tween DOScale(this Transform t, Vector3 endValue, float duration) =>
            new Tween(t, duration, () =>
            {
                var from = t.localScale;
                return p => t.localScale = Vector3.Lerp(from, endValue, p);
            });

        public static Tween DOFillAmount(this Image image, float endValue, float duration) =>
            new Tween(image, duration, () =>
            {
                var from = image.fillAmount;
                return p => image.fillAmount = from * (1 - p) + endValue * p;
            });

        static Tween Axis(Transform t, int axis, float endValue, float duration) =>
            new Tween(t, duration, () =>
            {
                var from = t.localPosition[axis];
                return p =>
                {
                    var v = t.localPosition;
                    v[axis] = from * (1 - p) + endValue * p;
                    t.localPosition = v;
                };
            });
    }
}
