// Plain stand-in for the Unity engine, written to run the game's scripts here (Unity is not on
// these machines). Engine does the player's part: a clock in frames of 0.01 s, the loaded scene,
// invokes and coroutines, and what the game plays, triggers and logs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        sealed class Timer
        {
            public long due;
            public MonoBehaviour owner;
            public Action run;
            public string method;
        }

        static long frame;
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<(GameObject obj, long due)> destroys = new List<(GameObject, long)>();
        static Action<string> build;
        internal static string nextScene;
        internal static bool loading;
        internal static readonly List<GameObject> roots = new List<GameObject>();

        public static string Scene { get; private set; }
        public static bool HasQuit { get; internal set; }
        /// <summary>
        /// Sounds, animator triggers, logs and scene loads, in order, until the start reads them.
        /// </summary>
        public static readonly List<string> Output = new List<string>();

        /// <summary>
        /// Starts over: buildScene builds a named scene's objects, as a scene file holds them.
        /// </summary>
        public static void Start(Action<string> buildScene, string firstScene)
        {
            build = buildScene;
            HasQuit = false;
            Output.Clear();
            Load(firstScene);
            StartPass();
        }

        /// <summary>
        /// Takes a root built with the scene out of it: a prefab has no lifecycle and is not found.
        /// </summary>
        public static GameObject Prefab(GameObject root)
        {
            roots.Remove(root);
            return root;
        }

        static long Frames(float seconds)
        {
            return (long)Math.Round(seconds * 100);
        }

        internal static void Schedule(MonoBehaviour owner, float seconds, Action run, string method = null)
        {
            timers.Add(new Timer { due = frame + Math.Max(1, Frames(seconds)), owner = owner, run = run, method = method });
        }

        /// <summary>
        /// Drops the owner's pending invokes of the named method.
        /// </summary>
        internal static void Cancel(MonoBehaviour owner, string method)
        {
            timers.RemoveAll(t => t.owner == owner && t.method == method);
        }

        internal static void DestroyLater(GameObject obj, float seconds)
        {
            destroys.Add((obj, frame + Frames(seconds)));
        }

        /// <summary>
        /// One frame: due invokes and coroutines, then the end of the frame (destroys, scene
        /// change), then Start of what woke during it.
        /// </summary>
        public static void Frame()
        {
            frame++;
            Timer next;
            while ((next = timers.Where(t => t.due <= frame).OrderBy(t => t.due).FirstOrDefault()) != null)
            {
                timers.Remove(next);
                if (!next.owner.destroyed)
                    next.run();
            }
            foreach (var d in destroys.Where(d => d.due <= frame).ToList())
            {
                destroys.Remove(d);
                d.obj.DestroyNow();
            }
            if (nextScene != null)
                Load(nextScene);
            StartPass();
        }

        static void Load(string name)
        {
            nextScene = null;
            foreach (var root in roots.ToList())
                root.DestroyNow();
            timers.Clear();
            destroys.Clear();
            Scene = name;
            Output.Add("scene " + name);
            loading = true;
            build(name);
            loading = false;
            foreach (var root in roots.ToList())
                root.Activate();
        }

        static void StartPass()
        {
            foreach (var m in Object.FindObjectsOfType<MonoBehaviour>())
                if (m.enabledNow && !m.started)
                {
                    m.started = true;
                    m.Call("Start");
                }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Output.Add("log " + message);
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.HasQuit = true;
            Engine.Output.Add("quitte");
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The current scene is swapped for the named one at the end of the frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.nextScene = sceneName;
        }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>
    /// Named only so that a script's using line resolves; nothing uses it.
    /// </summary>
    public class AudioMixer
    {
    }
}
