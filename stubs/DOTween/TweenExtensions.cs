// Stand-in for DOTween (DG.Tweening): the settings chained on tweens and the Transform shortcuts.
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetId<T>(this T t, object id) where T : Tween
        {
            t.id = id;
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            t.target = target;
            return t;
        }

        /// <summary>true: runs on unscaled time (Time.unscaledDeltaTime), ignoring timeScale.</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        /// <summary>
        /// Internal here, but public in DOTween.
        /// </summary>
        internal static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        /// <summary>Runs from the given value to the current one; the value jumps to the given one at once.</summary>
        public static T From<T>(this T t) where T : Tweener
        {
            t.SetFrom();
            return t;
        }

        /// <summary>The callers pass snapping false only; it is not applied.</summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vec(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return Axis(target, () => target.localPosition.x, x =>
            {
                Vector3 v = target.localPosition;
                v.x = x;
                target.localPosition = v;
            }, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Axis(target, () => target.localPosition.y, y =>
            {
                Vector3 v = target.localPosition;
                v.y = y;
                target.localPosition = v;
            }, endValue, duration);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Vec(target, () => target.position, v => target.position = v, endValue, duration);
        }

        /// <summary>
        /// Only the Vector3 overload exists here; DOTween also has DOScale(float).
        /// </summary>
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vec(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        /// <summary>
        /// Takes no RotateMode here, unlike DOTween's DORotate.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return Rotate(target, false, endValue, duration, RotateMode.Fast);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, true, endValue, duration, mode);
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        private static Tweener Vec(Transform target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return DOTween.Add(new TweenerCore<Vector3>(getter, setter, endValue, duration, (a, b, e) => a + (b - a) * e)).SetTarget(target);
        }

        private static Tweener Axis(Transform target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return DOTween.To(getter, setter, endValue, duration).SetTarget(target);
        }

        /// <summary>
        /// Fast: euler angles by the shortest way per axis; LocalAxisAdd: rotates by endValue (euler
        /// delta) around the local axes.
        /// </summary>
        private static Tweener Rotate(Transform target, bool local, Vector3 endValue, float duration, RotateMode mode)
        {
            DOGetter<Quaternion> get = () => local ? target.localRotation : target.rotation;
            DOSetter<Quaternion> set = q =>
            {
                if (local)
                {
                    target.localRotation = q;
                }
                else
                {
                    target.rotation = q;
                }
            };
            if (mode == RotateMode.LocalAxisAdd)
            {
                Quaternion start = Quaternion.identity;
                return DOTween.To(() => 0f, e =>
                {
                    Quaternion delta = Quaternion.Euler(endValue * e);
                    set(start * delta);
                }, 1f, duration).SetTarget(target).OnStart(() => start = get());
            }
            Vector3 from = Vector3.zero, to = endValue;
            return DOTween.To(() => 0f, e => set(Quaternion.Euler(from + (to - from) * e)), 1f, duration).SetTarget(target).OnStart(() =>
            {
                from = get().eulerAngles;
                to = new Vector3(Near(from.x, endValue.x), Near(from.y, endValue.y), Near(from.z, endValue.z));
            });
        }

        private static float Near(float from, float to)
        {
            float d = ((to - from) % 360 + 540) % 360 - 180;
            return from + d;
        }
    }
}
