// Stand-in for the Unity engine: the frame loop, time and input, and what the host (example/) drives them with.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum KeyCode { Space, LeftShift, LeftControl, Escape }

    public static class Engine
    {
        public const float FixedStep = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<MonoBehaviour> starting = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static double time, unscaledTime, fixedTime;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The part of the world that the camera shows: renderers outside it are not visible.</summary>
        public static Rect view = new Rect(-10, -10, 20, 20);

        /// <summary>Exceptions that scripts threw; like the engine, it logs them and goes on.</summary>
        public static int errors;

        /// <summary>A template object outside every scene: it runs nothing until it is cloned.</summary>
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            prefab.Place(null);
            return prefab;
        }

        /// <summary>The key is down for the whole of the next frame.</summary>
        public static void Press(KeyCode key) => Input.pressed.Add(key);
        public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;

        /// <summary>One frame of the given unscaled length.</summary>
        public static void Step(float frameTime)
        {
            Input.down.Clear();
            Input.down.UnionWith(Input.pressed);
            Input.pressed.Clear();
            unscaledTime += frameTime;
            Time.deltaTime = frameTime * Time.timeScale;
            time += Time.deltaTime;
            RunStarts();
            while (fixedTime + FixedStep <= time + 1e-6)
            {
                fixedTime += FixedStep;
                SendAll("FixedUpdate");
                Physics2D.Step();
                ResumeCoroutines(true);
            }
            RunStarts();
            SendAll("Update");
            ResumeCoroutines(false);
            SendAll("LateUpdate");
            foreach (var obj in doomed.ToList())
                if (obj is GameObject g) g.DestroyNow();
                else if (obj is Component c) { c.gameObject.components.Remove(c); c.destroyed = true; }
            doomed.Clear();
            SceneManager.ApplyPending();
        }

        /// <summary>Ends every object, scene, routine and key, as a fresh start of the program.</summary>
        public static void Reset()
        {
            objects.ToList().ForEach(g => g.DestroyNow());
            SceneManager.Clear();
            doomed.Clear();
            starting.Clear();
            coroutines.Clear();
            time = unscaledTime = fixedTime = 0;
            Time.timeScale = 1;
            Input.pressed.Clear();
            Input.down.Clear();
            Input.axes.Clear();
            AudioSource.oneShots.Clear();
            AudioListener.volume = 1;
        }

        internal static void Wake(IEnumerable<GameObject> group)
        {
            foreach (var g in group.ToList())
                if (g.activeInHierarchy) g.components.ToList().ForEach(c => c.Wake());
        }

        static void RunStarts()
        {
            foreach (var b in starting.ToList())
            {
                if (!b) starting.Remove(b);
                else if (b.enabled && b.gameObject.activeInHierarchy)
                {
                    starting.Remove(b);
                    b.started = true;
                    b.Send("Start");
                }
            }
        }

        static void SendAll(string message)
        {
            foreach (var b in objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
                if (b.started && b.enabled && b.gameObject.activeInHierarchy) b.Send(message);
        }

        static void ResumeCoroutines(bool fixedStep)
        {
            foreach (var c in coroutines.ToList())
                if (c.Due(fixedStep)) c.Resume();
            coroutines.RemoveAll(c => c.done);
        }

        /// <summary>The method of that name on the most derived class that declares one, private ones included.</summary>
        internal static MethodInfo Find(Type type, string name, int parameters)
        {
            if (messages.TryGetValue((type, name), out var found)) return found;
            for (var t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            return messages[(type, name)] = found;
        }

        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                errors++;
                Console.Error.WriteLine(e is TargetInvocationException { InnerException: not null } ? e.InnerException : e);
            }
        }
    }

    public static class Time
    {
        static float scale = 1;

        /// <summary>Kept between 0 and 100, as the engine does.</summary>
        public static float timeScale
        {
            get => scale;
            set { if (value >= 0 && value <= 100) scale = value; }
        }

        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
    }
}
