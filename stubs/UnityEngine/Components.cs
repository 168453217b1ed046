// Stand-in for the Unity engine (UnityEngine): a plain object model so the scripts run; no renderer, no physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;

        public override string name
        {
            get => go.name;
            set => go.name = value;
        }

        public string tag
        {
            get => go.tag;
            set => go.tag = value;
        }

        /// <summary>
        /// An undefined tag just compares false here; Unity reports an error for a tag that is not
        /// defined.
        /// </summary>
        public bool CompareTag(string tag) => go.tag == tag;
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
    }

    /// <summary>
    /// Empty in this stub: there is no enabled flag, unlike Unity's Behaviour, so a script cannot
    /// be switched off on its own.
    /// </summary>
    public class Behaviour : Component
    {
    }

    /// <summary>Scripts: Awake/OnEnable/Start/Update/LateUpdate/OnDisable/OnDestroy are found by name, private too.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, isOn, started;
        internal readonly List<Coroutine> routines = new List<Coroutine>();

        /// <summary>Runs to the first yield at once; null when the object is inactive, as in Unity.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Run(routine, null);

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            MethodInfo m = EngineCore.Method(GetType(), methodName, 1);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("No coroutine named " + methodName);
                return null;
            }
            return Run((IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null), methodName);
        }

        Coroutine Run(IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                return null;
            }
            if (destroyed || !go.activeInHierarchy)
            {
                Debug.LogError("No coroutine on an inactive object: " + name);
                return null;
            }
            var c = new Coroutine { routine = routine, methodName = methodName, owner = this };
            routines.Add(c);
            EngineCore.Advance(c);
            EngineCore.Done();
            return c;
        }

        public void StopCoroutine(string methodName) => routines.ForEach(c => c.done |= c.methodName == methodName);

        public void StopAllCoroutines()
        {
            routines.ForEach(c => c.done = true);
            routines.Clear();
        }
    }

    public class YieldInstruction
    {
    }

    /// <summary>Waits in scaled time.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal string methodName;
        internal MonoBehaviour owner;
        internal Coroutine waitFor;
        internal double until;
        internal int frame;
        internal bool done;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float farClipPlane = 1000f;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    /// <summary>Holds the values scripts set; nothing is simulated.</summary>
    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
        public float mass = 1f;
        public bool useGravity = true;
        public bool isKinematic;
        public Vector3 velocity;
    }

    public class Collider : Component
    {
        PhysicMaterial mat;
        public bool enabled = true;

        /// <summary>Each collider gets its own instance on first read, as Unity's getter does.</summary>
        public PhysicMaterial material
        {
            get
            {
                if (mat is null || mat.owner != this)
                {
                    mat = mat is null ? new PhysicMaterial() : (PhysicMaterial)Instantiate(mat);
                    mat.owner = this;
                }
                return mat;
            }
            set => mat = value;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;
    }

    public class SphereCollider : Collider
    {
    }

    /// <summary>The host builds one to send OnCollisionEnter; no physics runs.</summary>
    public class Collision
    {
        public Collision(Collider collider)
        {
            this.collider = collider;
        }

        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop is called; in Unity it turns false once a non-looping
        /// system has finished.
        /// </summary>
        public void Play(bool withChildren = true) => isPlaying = true;

        public void Stop(bool withChildren = true) => isPlaying = false;
    }

    /// <summary>Records what is played; clips have no length here, so isPlaying lasts until Stop.</summary>
    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        /// <summary>The name given to the last Play(string); Play() keeps it.</summary>
        public string lastPlayed { get; private set; }

        public bool Play() => isPlaying = true;

        /// <summary>
        /// Always returns true and sets isPlaying, even for a name with no clip; Unity returns
        /// false when the animation cannot be played.
        /// </summary>
        public bool Play(string animation)
        {
            lastPlayed = animation;
            return isPlaying = true;
        }

        public void Stop() => isPlaying = false;
    }
}
