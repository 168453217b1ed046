// Stand-in for DOTween (DG.Tweening): a sequence plays its appended tweens, intervals and callbacks one after another.
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        private readonly List<Tween> items = new List<Tween>();
        private int index;

        public Sequence Append(Tween t)
        {
            DOTween.Remove(t);
            t.inSequence = true;
            items.Add(t);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            items.Add(new Gap(0, callback));
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            items.Add(new Gap(interval, null));
            return this;
        }

        /// <summary>
        /// Any ease set on the sequence is never read here, so items keep their own timing; DOTween
        /// eases a whole Sequence's timeline by it.
        /// </summary>
        internal override float Advance(float dt)
        {
            position += dt;
            if (position < delay)
            {
                return -1;
            }
            float left = started ? dt : position - delay;
            started = true;
            while (index < items.Count)
            {
                left = items[index].Advance(left);
                if (killed || left < 0)
                {
                    if (!killed)
                    {
                        onUpdate?.Invoke();
                    }
                    return -1;
                }
                index++;
            }
            onUpdate?.Invoke();
            if (killed)
            {
                return -1;
            }
            killed = true;
            onComplete?.Invoke();
            return left;
        }
    }
}
