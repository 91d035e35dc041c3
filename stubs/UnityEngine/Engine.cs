// Stand-in for the Unity engine's player loop and scene loading (not the engine itself). Engine is
// not Unity API: it is what the host calls to register scene builders and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene;
        static bool building;
        static double now;      // scaled game time in seconds
        static long frame;

        public static string Scene { get; private set; }
        public static bool Quit;

        public static IReadOnlyList<GameObject> Objects
        {
            get { return objects; }
        }

        public static void Register(string scene, Action builder)
        {
            builders[scene] = builder;
        }

        // Takes an asset out of the scene: it is never awoken, updated or found; Instantiate copies it.
        public static GameObject Prefab(GameObject root)
        {
            objects.Remove(root);
            for (int i = 0; i < root.transform.childCount; i++)
            {
                Prefab(root.transform.GetChild(i).gameObject);
            }
            return root;
        }

        internal static void LoadScene(string scene)
        {
            pendingScene = scene;
        }

        /// <summary>
        /// Runs one frame of 1/60 s: Awake, Start, Update, then the coroutines and invokes that are due.
        /// A scene load asked for during the frame takes effect at its end; returns whether one did.
        /// </summary>
        public static bool Frame()
        {
            frame++;
            now += Time.deltaTime;
            AwakeLive();
            bool started = true;
            while (started)
            {
                started = false;
                foreach (MonoBehaviour behaviour in Behaviours())
                {
                    if (!behaviour.started && behaviour.enabled && Live(behaviour))
                    {
                        behaviour.started = started = true;
                        Call(behaviour, "Start", null);
                    }
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.started && behaviour.enabled && Live(behaviour))
                {
                    Call(behaviour, "Update", null);
                }
            }
            foreach (Routine routine in routines.ToArray())
            {
                // A coroutine here ends only when its owner is destroyed. Unlike in Unity,
                // deactivating the owner's GameObject does not stop it.
                if (routine.owner.destroyed)
                {
                    routines.Remove(routine);
                }
                else if (frame >= routine.frame && now >= routine.wake)
                {
                    Step(routine);
                }
            }
            if (pendingScene == null)
            {
                return false;
            }
            // Every listed object is destroyed on a load. Unlike Unity, nothing here is kept as by
            // DontDestroyOnLoad.
            foreach (GameObject g in objects.ToArray())
            {
                Object.Destroy(g);
            }
            routines.Clear();
            Scene = pendingScene;
            pendingScene = null;
            building = true;
            builders[Scene]();
            building = false;
            AwakeLive();
            return true;
        }

        static MonoBehaviour[] Behaviours()
        {
            return objects.ToArray().SelectMany(g => g.GetComponents<MonoBehaviour>()).ToArray();
        }

        static bool Live(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.gameObject.activeInHierarchy;
        }

        internal static void AwakeLive()
        {
            if (building)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (!behaviour.awoken && Live(behaviour))
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake", null);
                }
            }
        }

        // Calls a method by name, private too; what a script throws is logged and the frame goes on.
        internal static void Call(MonoBehaviour behaviour, string name, object value)
        {
            var key = (behaviour.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                method = methods[key] = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Log(e.InnerException);
            }
        }

        static void Log(Exception e)
        {
            Console.WriteLine(e.GetType().Name + ": " + e.Message + " (" + e.TargetSite?.DeclaringType?.Name + "." + e.TargetSite?.Name + ")");
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        // Runs a coroutine to its next yield: WaitForSeconds waits in scaled time, anything else a frame.
        static void Step(Routine routine)
        {
            try
            {
                if (!routine.body.MoveNext())
                {
                    routines.Remove(routine);
                    return;
                }
            }
            catch (Exception e)
            {
                Log(e);
                routines.Remove(routine);
                return;
            }
            routine.frame = frame + 1;
            routine.wake = now + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double wake;
            public long frame;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }
    }
}
