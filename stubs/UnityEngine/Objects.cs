// Stand-in for Unity's object model: GameObjects, components, behaviours and coroutines, with only
// the members that the project's sources call. Engine (Engine.cs) sends the messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        static Object Live(Object o) => o is null || o.destroyed ? null : o;

        // As in Unity, a destroyed object compares equal to null and tests false.
        public static implicit operator bool(Object o) => Live(o) is not null;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(Live(a), Live(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Destroys at once, sending OnDestroy to each behaviour that goes.</summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (var c in go.components.ToArray()) Destroy(c);
                Engine.live.Remove(go);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour b) Engine.Send(b, "OnDestroy");
            }
            obj.destroyed = true;
        }

        public static T FindObjectOfType<T>() where T : Object => Engine.Live<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public int layer;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.live.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        /// <summary>
        /// Going active sends Awake (the first time) and OnEnable; going inactive drops the
        /// ignore pairs of the 2D colliders in it and its children.
        /// </summary>
        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            if (!value)
            {
                foreach (var c in transform.GetComponentsInChildren<Collider2D>()) Physics2D.Forget(c);
            }
            activeSelf = value;
            if (value)
            {
                foreach (var c in components.ToArray()) Engine.Enable(c);
            }
        }

        /// <summary>On an active object Awake and OnEnable run at once; else at SetActive(true).</summary>
        public T AddComponent<T>() where T : Component
        {
            var c = Activator.CreateInstance<T>();
            c.gameObject = this;
            components.Add(c);
            if (activeSelf) Engine.Enable(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.components.OfType<T>().ToArray();

        /// <summary>This object's components, then those of its active children, depth first.</summary>
        public T[] GetComponentsInChildren<T>() =>
            GetComponents<T>().Concat(transform.children.Where(t => t.gameObject.activeSelf)
                .SelectMany(t => t.GetComponentsInChildren<T>())).ToArray();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>Runs the routine to its first yield now, then on from the next frame.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(routine);
            if (c.MoveOn()) coroutines.Add(c);
            return c;
        }
    }

    public sealed class Coroutine
    {
        readonly IEnumerator routine;
        internal readonly int frame = Engine.frames;

        internal Coroutine(IEnumerator routine) { this.routine = routine; }

        /// <summary>Steps the routine unless it waits; false once it has ended.</summary>
        internal bool MoveOn() => routine.Current is WaitForSecondsRealtime w && w.keepWaiting || routine.MoveNext();
    }

    public class WaitForSecondsRealtime
    {
        readonly float until;

        public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }

        public bool keepWaiting => Time.realtimeSinceStartup < until;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public static class Time
    {
        public static float deltaTime, unscaledDeltaTime, realtimeSinceStartup;
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f, fixedUnscaledDeltaTime = 0.02f;
        public static float maximumDeltaTime = 1 / 3f;
    }

    public class SerializeField : Attribute { }

    public class HideInInspector : Attribute { }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class ExecuteInEditMode : Attribute { }

    public class DefaultExecutionOrder : Attribute
    {
        public DefaultExecutionOrder(int order) { }
    }
}
