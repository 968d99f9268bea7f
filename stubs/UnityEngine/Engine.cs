// Stand-in for the Unity engine, not the engine itself: the host's two calls, one to start a
// fresh scene and one to run a frame, and the clock that the scripts read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        // Every object of the scene that is not destroyed, children included.
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(float at, Action act)> timers = new List<(float, Action)>();
        internal static readonly List<(float at, GameObject obj)> doomed = new List<(float, GameObject)>();

        public static void NewScene()
        {
            objects.Clear();
            timers.Clear();
            doomed.Clear();
            Time.time = 0f;
            Time.deltaTime = 0f;
        }

        // Start, the physics step, Update, the coroutines and clip ends that are due, then the
        // destroys that are due.
        public static void RunFrame(float deltaTime = 0.02f)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            MonoBehaviour[] live = Live<MonoBehaviour>();
            foreach (MonoBehaviour b in live)
            {
                if (b.started || !Running(b)) continue;
                b.started = true;
                b.Call("Start");
            }
            foreach (Rigidbody2D rb in Live<Rigidbody2D>()) rb.Step(deltaTime);
            foreach (MonoBehaviour b in live) if (b.started && Running(b)) b.Call("Update");
            foreach (var timer in Due(timers)) timer.item();
            foreach (var death in Due(doomed)) death.item.Remove();
        }

        static T[] Live<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();

        internal static bool Running(Behaviour b) => b.enabled && !b.gameObject.destroyed && b.gameObject.activeInHierarchy;

        static List<(float at, T item)> Due<T>(List<(float at, T item)> list)
        {
            var due = list.Where(e => e.at <= Time.time).ToList();
            list.RemoveAll(e => e.at <= Time.time);
            return due;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }
}
