// Stand-in for the Unity engine (UnityEngine): a plain object model so the scripts run; no renderer, no physics.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Position, rotation and scale; world values follow the parent chain.</summary>
    public class Transform : Component
    {
        internal Transform p;
        internal readonly List<Transform> kids = new List<Transform>();

        internal Transform()
        {
        }

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        /// <summary>Setting it keeps the world position, rotation and scale, as Unity's setter does.</summary>
        public Transform parent
        {
            get => p;
            set => SetParent(value);
        }

        public int childCount => kids.Count;

        public Vector3 position
        {
            get => p is null ? localPosition : p.TransformPoint(localPosition);
            set => localPosition = p is null ? value : p.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => p is null ? localRotation : p.rotation * localRotation;
            set => localRotation = p is null ? value : Quaternion.Inverse(p.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 lossyScale => p is null ? localScale : Vector3.Scale(p.lossyScale, localScale);

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            if (ReferenceEquals(parent, p))
            {
                return;
            }
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            EngineCore.Changing(gameObject, () =>
            {
                p?.kids.Remove(this);
                p = parent;
                p?.kids.Add(this);
                if (worldPositionStays)
                {
                    rotation = wr;
                    position = wp;
                    localScale = p is null ? ws : Divide(ws, p.lossyScale);
                }
            });
            EngineCore.Done();
        }

        /// <summary>
        /// An index out of range throws the List exception here. Unity throws a UnityException
        /// ("Transform child out of bounds").
        /// </summary>
        public Transform GetChild(int index) => kids[index];

        /// <summary>A child by name, or a path "a/b" through children; inactive ones too.</summary>
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                t = t.kids.Find(k => k.name == part);
                if (t is null)
                {
                    return null;
                }
            }
            return t;
        }

        public Transform FindChild(string name) => Find(name);

        public Vector3 TransformPoint(Vector3 point)
        {
            point = localPosition + localRotation * Vector3.Scale(localScale, point);
            return p is null ? point : p.TransformPoint(point);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            if (!(p is null))
            {
                point = p.InverseTransformPoint(point);
            }
            return Divide(Quaternion.Inverse(localRotation) * (point - localPosition), localScale);
        }

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

        /// <summary>
        /// Dividing by a zero scale gives 0 in this stub rather than infinity or NaN.
        /// </summary>
        static float Div(float a, float b) => b == 0f ? 0f : a / b;

        static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z));
    }
}
