/*
 * Stands in for the Unity player's frame loop: the loaded scene's roots, Awake, Start and Update
 * sent to the behaviours of active objects, coroutines, and Destroy at the frame's end. Time moves
 * on by a fixed step each frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<GameObject> toDestroy = new List<GameObject>();
        private static readonly List<(IEnumerator routine, float resumeTime)> coroutines = new List<(IEnumerator, float)>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// A prefab: an object kept out of the scene, with the function that builds it, which
        /// Instantiate calls again for each copy.
        /// </summary>
        public static GameObject Prefab(Func<GameObject> build)
        {
            GameObject prefab = build();
            prefab.build = build;
            return prefab;
        }

        /// <summary>
        /// Unloads the scene loaded before, destroying its objects, and loads these roots.
        /// </summary>
        public static void Load(params GameObject[] sceneRoots)
        {
            foreach (GameObject root in roots.ToArray())
            {
                root.DestroyNow();
            }
            coroutines.Clear();
            Time.frameCount = 0;
            roots.AddRange(sceneRoots);
        }

        /// <summary>
        /// One frame: every Awake not yet sent, then every Start, then Update, on the behaviours of
        /// objects active in the hierarchy; then the coroutines whose wait is over; then Destroy.
        /// </summary>
        public static void Frame()
        {
            List<MonoBehaviour> behaviours = roots.SelectMany(root => root.ActiveComponents()).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(behaviour => !behaviour.awoken))
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(behaviour => !behaviour.started && IsLive(behaviour)))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(IsLive))
            {
                Send(behaviour, "Update");
            }
            foreach (var coroutine in coroutines.Where(coroutine => coroutine.resumeTime <= Time.time).ToArray())
            {
                coroutines.Remove(coroutine);
                Resume(coroutine.routine);
            }
            toDestroy.ForEach(gameObject => gameObject.DestroyNow());
            toDestroy.Clear();
            Time.frameCount++;
        }

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                float wait = routine.Current is WaitForSeconds waitForSeconds ? waitForSeconds.seconds : 0;
                coroutines.Add((routine, Time.time + wait));
            }
        }

        private static bool IsLive(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.gameObject.activeInHierarchy;
        }

        private static void Send(MonoBehaviour behaviour, string message)
        {
            Type type = behaviour.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[(type, message)] = method;
            }
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
