// Stand-in for the Unity player loop: the host calls Engine.Frame once a frame. Not part of Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal static int frames;
        static float fixedTime;

        /// <summary>The components of every live active GameObject, of type T.</summary>
        internal static IEnumerable<T> Live<T>() => live.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().ToList();

        /// <summary>
        /// One frame of the given real seconds: Start before a behaviour's first Update, then
        /// FixedUpdate once per whole fixedDeltaTime of scaled time (none while it is 0), Update,
        /// the coroutines, and LateUpdate.
        /// </summary>
        public static void Frame(float seconds)
        {
            frames++;
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.realtimeSinceStartup += seconds;
            var behaviours = Live<MonoBehaviour>();
            bool Runs(MonoBehaviour b) => b && b.enabled && b.gameObject.activeSelf;
            void Run(string message)
            {
                foreach (var b in behaviours.Where(Runs)) Send(b, message);
            }

            foreach (var b in behaviours.Where(b => !b.started && Runs(b)))
            {
                b.started = true;
                Send(b, "Start");
            }
            for (fixedTime += Time.deltaTime; Time.fixedDeltaTime > 0 && fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
                Run("FixedUpdate");
            Run("Update");
            foreach (var b in behaviours.Where(Runs))
            {
                foreach (var c in b.coroutines.ToArray())
                {
                    if (c.frame < frames && !c.MoveOn()) b.coroutines.Remove(c);
                }
            }
            Run("LateUpdate");
        }

        /// <summary>Unloads the scene: destroys every object and puts Time back to its defaults.</summary>
        public static void Reset()
        {
            foreach (var g in live.ToArray()) Object.Destroy(g);
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f;
            Time.maximumDeltaTime = 1 / 3f;
            fixedTime = 0;
        }

        internal static void Enable(Component c)
        {
            if (c is not MonoBehaviour b) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled) Send(b, "OnEnable");
        }

        /// <summary>Calls the message method by name, private or inherited, as Unity finds it.</summary>
        internal static void Send(MonoBehaviour b, string message)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethod(message, flags, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }
    }
}
