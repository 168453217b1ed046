// Stand-in for the Unity engine (UnityEngine): a plain object model so the scripts run; no renderer, no physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Base of engine objects. A destroyed object compares equal to null, as in Unity.</summary>
    public class Object
    {
        static int ids;
        internal int id = ++ids;
        internal bool destroyed;

        public virtual string name { get; set; }

        public override string ToString() => name + " (" + GetType().FullName + ")";

        public override bool Equals(object o) => o is Object x ? this == x : o is null && !this;

        public override int GetHashCode() => id;

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool an = !a, bn = !b;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static Object Instantiate(Object original) => Clone(original, (s, c) =>
        {
            c.localPosition = s.position;
            c.localRotation = s.rotation;
        });

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj)
            {
                EngineCore.doomed.Add(obj);
            }
        }

        /// <summary>Keeps a root object (and its children) through SceneManager.LoadScene.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.gameObject;
            if (g is null)
            {
                return;
            }
            if (g.transform.p is null)
            {
                g.kept = true;
            }
            else
            {
                Debug.LogWarning("DontDestroyOnLoad keeps root objects only: " + g.name);
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject g in EngineCore.objects)
            {
                if (g.destroyed || !g.activeInHierarchy)
                {
                    continue;
                }
                if (g is T tg)
                {
                    return tg;
                }
                foreach (Component c in g.components)
                {
                    if (c is T t && !c.destroyed)
                    {
                        return t;
                    }
                }
            }
            return null;
        }

        // Instantiate: deep copy of the hierarchy; Awake/OnEnable of the copy run once it is complete and placed.
        static Object Clone(Object original, Action<Transform, Transform> place)
        {
            if (!original)
            {
                throw new ArgumentException("Instantiate was given no object.");
            }
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src is null)
            {
                Object o = (Object)original.MemberwiseClone();
                o.id = ++ids;
                return o;
            }
            var map = new Dictionary<Object, Object>();
            GameObject copy = null;
            EngineCore.Hold(() =>
            {
                copy = CopyTree(src, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component c && !(c is Transform))
                    {
                        CopyFields(c, (Component)pair.Value, map);
                    }
                }
                copy.name = src.name + "(Clone)";
                place(src.transform, copy.transform);
            });
            EngineCore.Done();
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name) { tag = src.tag, layer = src.layer, self = src.self };
            Transform s = src.transform, t = g.transform;
            t.localPosition = s.localPosition;
            t.localRotation = s.localRotation;
            t.localScale = s.localScale;
            map[src] = g;
            map[s] = t;
            foreach (Component c in src.components)
            {
                if (!(c is Transform))
                {
                    var n = (Component)Activator.CreateInstance(c.GetType(), true);
                    n.go = g;
                    g.components.Add(n);
                    map[c] = n;
                }
            }
            foreach (Transform k in s.kids)
            {
                Transform kc = CopyTree(k.gameObject, map).transform;
                kc.p = t;
                t.kids.Add(kc);
            }
            return g;
        }

        static readonly object Keep = new object();
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // Every field below the stand-in's own bookkeeping (Object/Component/Behaviour/MonoBehaviour).
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    object v = Map(f.GetValue(from), map);
                    if (v != Keep)
                    {
                        f.SetValue(to, v);
                    }
                }
            }
        }

        // Field values: objects of the copied hierarchy point at their copies; other references keep
        // the copy's own.
        static object Map(object v, Dictionary<Object, Object> map)
        {
            if (v is null || v is string || v.GetType().IsValueType)
            {
                return v;
            }
            if (v is Object o)
            {
                return map.TryGetValue(o, out Object m) ? m : v;
            }
            // Any other reference value (a list, an array, a plain class) keeps whatever the
            // copy's constructor gave it, whereas Unity's Instantiate copies serialized lists and
            // arrays into the clone. Value-type and string fields, private ones included, are
            // copied here, while Unity leaves private fields that are not serialized at their
            // defaults.
            return Keep;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }

        public override string ToString() => text;
    }

    public class PhysicMaterial : Object
    {
        internal Collider owner;
        public float bounciness;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped in this stub; Unity's HeaderAttribute keeps it in its header
        /// field.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        /// <summary>
        /// The menu name is dropped in this stub; Unity's AddComponentMenu keeps it.
        /// </summary>
        public AddComponentMenu(string menuName)
        {
        }
    }
}
