// Stand-in for the Unity engine (not Unity's code): the frame loop that the host steps, and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Not Unity's API: the host registers its scene builders here and advances the clock by Unity's
    /// fixed step. Each step sends OnEnable, Start, FixedUpdate and Update to the behaviours of active
    /// objects, runs the Invoke calls that are due, resumes coroutines, then loads a requested scene.
    /// </summary>
    public static class EngineLoop
    {
        public const float step = 0.02f;
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static double time => frame * (double)step;

        static long frame;
        internal static int? sceneToLoad;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<IEnumerator> coroutines = new List<IEnumerator>();

        /// <summary>Drops every object, pending Invoke and coroutine, then builds the scene anew.</summary>
        public static void Load(int sceneIndex)
        {
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            sceneToLoad = null;
            scenes[sceneIndex]();
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / step); i++) Step();
        }

        public static void Step()
        {
            frame++;
            foreach (var b in objects.Where(o => !o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()))
            {
                b.enabledBefore = false;
            }
            foreach (var b in Behaviours().Where(b => !b.enabledBefore))
            {
                b.enabledBefore = true;
                Call(b, "OnEnable");
            }
            foreach (var b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in Behaviours()) Call(b, "FixedUpdate");
            foreach (var b in Behaviours()) Call(b, "Update");

            foreach (var due in invokes.Where(i => i.due <= time + step / 2).OrderBy(i => i.due).ToList())
            {
                if (invokes.Remove(due)) Call(due.target, due.method);
            }
            foreach (var routine in coroutines.ToList())
            {
                if (!routine.MoveNext()) coroutines.Remove(routine);
            }
            Input.EndStep();
            if (sceneToLoad is int index) Load(index);
        }

        static List<MonoBehaviour> Behaviours() =>
            objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        static void Call(MonoBehaviour target, string method)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is built anew at the end of the step.</summary>
        public static void LoadScene(int sceneBuildIndex) { EngineLoop.sceneToLoad = sceneBuildIndex; }
    }
}
