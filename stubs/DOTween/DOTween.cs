// Stand-in for the DOTween tweening library (not its code): tweens and sequences that run over the frames' time.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear, InQuad, OutQuad, InOutQuad, OutSine, InOutCirc, InBounce, OutBounce
    }

    public enum LoopType
    {
        Restart, Yoyo
    }

    public abstract class Tween
    {
        public TweenCallback onComplete;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool started, killed, nested;
        internal UnityEngine.Object target;
        private float _position;

        // Time into the tween, loops included; setting it starts the tween and moves it there.
        public float fullPosition { get { return _position; } set { Goto(value); } }

        public void Kill(bool complete = false)
        {
            if (complete && loops > 0)
            {
                Goto(duration * loops);
            }
            killed = true;
        }

        // A tween whose target was destroyed is killed.
        internal void Goto(float position)
        {
            killed |= target is object && target == null;
            if (killed)
            {
                return;
            }
            if (!started)
            {
                started = true;
                Begin();
            }
            bool done = loops > 0 && position >= duration * loops;
            _position = done ? duration * loops : position;
            Render(_position);
            if (done && !killed)
            {
                killed = true;
                onComplete?.Invoke();
            }
        }

        internal abstract void Begin();

        internal abstract void Render(float position);

        // The eased fraction of the current loop; odd Yoyo loops run backwards.
        protected float Fraction(float position)
        {
            int loop = duration > 0f ? (int)(position / duration) : loops;
            float f = duration > 0f ? position / duration - loop : 1f;
            if (loops > 0 && loop >= loops)
            {
                loop = loops - 1;
                f = 1f;
            }
            f = loopType == LoopType.Yoyo && loop % 2 == 1 ? 1f - f : f;
            switch (ease)
            {
                case Ease.Linear: return f;
                case Ease.InQuad: return f * f;
                case Ease.InOutQuad: return f < 0.5f ? 2f * f * f : 1f - 2f * (1f - f) * (1f - f);
                case Ease.OutSine: return (float)Math.Sin(f * Math.PI / 2);
                case Ease.InOutCirc: return f < 0.5f ? (1f - (float)Math.Sqrt(1f - 4f * f * f)) / 2f : (1f + (float)Math.Sqrt(1f - 4f * (1f - f) * (1f - f))) / 2f;
                case Ease.InBounce: return 1f - Bounce(1f - f);
                case Ease.OutBounce: return Bounce(f);
                default: return f * (2f - f);
            }
        }

        private static float Bounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1f / d) return n * t * t;
            if (t < 2f / d) return n * (t -= 1.5f / d) * t + 0.75f;
            if (t < 2.5f / d) return n * (t -= 2.25f / d) * t + 0.9375f;
            return n * (t -= 2.625f / d) * t + 0.984375f;
        }
    }

    // Tweens a Vector3 (a float goes in x); the start value is read when the tween starts.
    public class Tweener : Tween
    {
        internal Func<Vector3> getter;
        internal Action<Vector3> setter;
        internal Vector3 from, to;
        internal float jumpPower;
        internal int jumps;
        internal bool angles;

        // Runs from the end value back to the current one: the target is put at the end value at once.
        public Tweener From()
        {
            started = true;
            from = to;
            to = getter();
            setter(from);
            return this;
        }

        internal override void Begin()
        {
            from = getter();
            if (angles)
            {
                to = new Vector3(Turn(from.x, to.x), Turn(from.y, to.y), Turn(from.z, to.z));
            }
        }

        private static float Turn(float a, float b) { return a + ((b - a) % 360f + 540f) % 360f - 180f; }

        internal override void Render(float position)
        {
            float e = Fraction(position);
            var v = from + (to - from) * e;
            v.y += jumpPower * Math.Abs((float)Math.Sin(e * Math.PI * jumps));
            setter(v);
        }
    }

    public class Sequence : Tween
    {
        private class Item { public float at; public Tween tween; public TweenCallback callback; }

        private readonly List<Item> _items = new List<Item>();

        // The appended tween is run by the sequence only.
        public Sequence Append(Tween tween)
        {
            tween.nested = true;
            _items.Add(new Item { at = duration, tween = tween });
            duration += tween.duration * Math.Max(tween.loops, 1);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback) { _items.Add(new Item { at = duration, callback = callback }); return this; }

        public Sequence AppendInterval(float interval) { duration += interval; return this; }

        internal override void Begin() { }

        internal override void Render(float position)
        {
            foreach (var item in _items.ToArray())
            {
                if (item.at > position || killed)
                {
                    return;
                }
                var callback = item.callback;
                item.callback = null;
                item.tween?.Goto(position - item.at);
                callback?.Invoke();
            }
        }
    }

    public static class DOTween
    {
        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            return TweenRunner.Run(null, () => new Vector3(getter(), 0), v => setter(v.x), new Vector3(endValue, 0), duration);
        }

        public static Sequence Sequence() { return TweenRunner.Add(new Sequence()); }
    }

    // Advances the running tweens each frame; made on first use and again after it was destroyed.
    internal class TweenRunner : MonoBehaviour
    {
        private static TweenRunner _instance;
        private static readonly List<Tween> _tweens = new List<Tween>();

        internal static T Add<T>(T tween) where T : Tween
        {
            if (_instance == null)
            {
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                _instance = go.AddComponent<TweenRunner>();
            }
            _tweens.Add(tween);
            return tween;
        }

        internal static Tweener Run(UnityEngine.Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 end, float duration)
        {
            return Add(new Tweener { target = target, getter = getter, setter = setter, to = end, duration = duration });
        }

        private void Update()
        {
            foreach (var tween in _tweens.ToArray())
            {
                try
                {
                    if (!tween.nested)
                    {
                        tween.Goto(tween.fullPosition + Time.deltaTime);
                    }
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    tween.killed = true;
                }
            }
            _tweens.RemoveAll(t => t.nested || t.killed);
        }

        private void OnDestroy() { _tweens.Clear(); }
    }

    public static class TweenExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static T Play<T>(this T t) where T : Tween { return t; }

        // loops: -1 repeats forever.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops < 0 ? -1 : Math.Max(loops, 1);
            t.loopType = loopType;
            return t;
        }

        public static Tweener DOMove(this Transform t, Vector3 end, float duration)
        {
            return TweenRunner.Run(t, () => t.position, v => t.position = v, end, duration);
        }

        public static Tweener DOMoveX(this Transform t, float x, float duration)
        {
            return TweenRunner.Run(t, () => t.position, v => t.position = new Vector3(v.x, t.position.y, t.position.z), new Vector3(x, 0), duration);
        }

        public static Tweener DOLocalMoveX(this Transform t, float x, float duration)
        {
            return TweenRunner.Run(t, () => t.localPosition, v => t.localPosition = new Vector3(v.x, t.localPosition.y, t.localPosition.z), new Vector3(x, 0), duration);
        }

        public static Tweener DOLocalMoveY(this Transform t, float y, float duration)
        {
            return TweenRunner.Run(t, () => t.localPosition, v => t.localPosition = new Vector3(t.localPosition.x, v.y, t.localPosition.z), new Vector3(0, y), duration);
        }

        // Turns the local euler angles the short way round.
        public static Tweener DOLocalRotate(this Transform t, Vector3 end, float duration)
        {
            var tween = TweenRunner.Run(t, () => t.localEulerAngles, v => t.localEulerAngles = v, end, duration);
            tween.angles = true;
            return tween;
        }

        // Moves there in numJumps arcs of height jumpPower.
        public static Tweener DOJump(this Transform t, Vector3 end, float jumpPower, int numJumps, float duration)
        {
            // In this stub the arc height is jumpPower times the absolute sine of the eased
            // fraction, so SetEase shapes the jumps as well as the travel. DOTween's own DOJump
            // returns a Sequence, not a Tweener.
            var tween = DOMove(t, end, duration);
            tween.jumpPower = jumpPower;
            tween.jumps = numJumps;
            return tween;
        }

        public static Tweener DOFade(this CanvasGroup g, float alpha, float duration)
        {
            return TweenRunner.Run(g, () => new Vector3(g.alpha, 0), v => g.alpha = v.x, new Vector3(alpha, 0), duration);
        }

        public static Tweener DOFade(this Image i, float alpha, float duration)
        {
            return TweenRunner.Run(i, () => new Vector3(i.color.a, 0), v => i.color = new Color(i.color.r, i.color.g, i.color.b, v.x), new Vector3(alpha, 0), duration);
        }
    }

    public class DOTweenAnimation : MonoBehaviour
    {
        // Its tweens are set in the editor, which the stand-in lacks: it logs the id.
        public void DOPlayById(string id) { Debug.LogFormat("[DOTween] {0} play id={1}", name, id); }
    }
}
