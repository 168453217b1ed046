// Stand-in for DOTween (DG.Tweening): creates, runs and kills tweens; a hidden kept component advances them each frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        private static readonly List<Tween> active = new List<Tween>();
        private static DOTweenComponent component;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new TweenerCore<float>(getter, setter, endValue, duration, (a, b, e) => a + (b - a) * e));
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Add(new TweenerCore<int>(getter, setter, endValue, duration, (a, b, e) => (int)System.Math.Round(a + (b - a) * (double)e)));
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Add(new TweenerCore<Color>(getter, setter, endValue, duration,
                (a, b, e) => new Color(a.r + (b.r - a.r) * e, a.g + (b.g - a.g) * e, a.b + (b.b - a.b) * e, a.a + (b.a - a.a) * e)));
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        /// <summary>Kills the running tweens whose target or id is targetOrId; complete jumps them to their end first (OnComplete runs).</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int count = 0;
            if (targetOrId == null)
            {
                return 0;
            }
            foreach (Tween t in active.ToArray())
            {
                if (t.killed || !(Equals(t.target, targetOrId) || Equals(t.id, targetOrId)))
                {
                    continue;
                }
                if (complete)
                {
                    t.Advance(1e9f);
                }
                t.killed = true;
                active.Remove(t);
                count++;
            }
            return count;
        }

        internal static T Add<T>(T t) where T : Tween
        {
            if (component == null)
            {
                active.Clear();
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                component = go.AddComponent<DOTweenComponent>();
            }
            active.Add(t);
            return t;
        }

        internal static void Remove(Tween t)
        {
            active.Remove(t);
        }

        internal static void Update(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween t in active.ToArray())
            {
                if (t.inSequence)
                {
                    continue;
                }
                if (!t.killed && t.target is Object o && o == null)
                {
                    t.killed = true;
                }
                if (!t.killed)
                {
                    t.Advance(t.isIndependentUpdate ? unscaledDeltaTime : deltaTime);
                }
                if (t.killed)
                {
                    active.Remove(t);
                }
            }
        }
    }

    /// <summary>The hidden component that runs the tweens, as DOTween's own [DOTween] object does.</summary>
    public sealed class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Update(Time.deltaTime, Time.unscaledDeltaTime);
        }
    }
}
