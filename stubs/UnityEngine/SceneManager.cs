// Stand-in for the Unity engine: scenes in build order, each made by the host's code, loaded alone or on top of
// the others at the end of the frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public sealed class Scene
    {
        public string name { get; }
        public int buildIndex { get; }
        internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
    }

    public static class SceneManager
    {
        static readonly List<(string name, Action build)> buildOrder = new List<(string, Action)>();
        static readonly List<Scene> loaded = new List<Scene>();
        static readonly List<Action> pending = new List<Action>();
        internal static readonly Scene kept = new Scene("DontDestroyOnLoad", -1);
        internal static Scene active, loading;

        /// <summary>For the host: the next scene of the build order, and the code that makes its objects.</summary>
        public static void AddToBuild(string name, Action build) => buildOrder.Add((name, build));

        /// <summary>Objects kept with DontDestroyOnLoad are in no counted scene.</summary>
        public static int sceneCount => loaded.Count;
        public static Scene GetSceneAt(int index) => loaded[index];
        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => pending.Add(() => Load(sceneName, mode));
        public static void UnloadSceneAsync(int sceneBuildIndex) => pending.Add(() => Unload(s => s.buildIndex == sceneBuildIndex));

        internal static void ApplyPending()
        {
            var operations = pending.ToList();
            pending.Clear();
            operations.ForEach(operation => operation());
        }

        internal static void Clear()
        {
            loaded.Clear();
            pending.Clear();
            active = loading = null;
        }

        static void Unload(Predicate<Scene> which)
        {
            Engine.objects.Where(g => which(g.scene)).ToList().ForEach(g => g.DestroyNow());
            loaded.RemoveAll(which);
        }

        /// <summary>The scene's fields are all set by its code before any of its objects wakes.</summary>
        static void Load(string name, LoadSceneMode mode)
        {
            var index = buildOrder.FindIndex(s => s.name == name);
            if (mode == LoadSceneMode.Single) Unload(loaded.Contains);
            var scene = new Scene(name, index);
            loaded.Add(scene);
            if (mode == LoadSceneMode.Single) active = scene;
            loading = scene;
            buildOrder[index].build();
            loading = null;
            Engine.Wake(Engine.objects.Where(g => g.scene == scene));
        }
    }
}
