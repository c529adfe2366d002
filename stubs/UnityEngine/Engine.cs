// Stand-in for the Unity engine's player loop (not a part of this project): the one entry through
// which the host and the tests load scenes and run frames. A frame is 0.02 s of real time; Awake,
// Start, FixedUpdate, Update and OnTriggerEnter are found by name, as Unity finds them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 0.02f;
        /// <summary>Builds a scene's objects by its name; a scene it leaves empty loads empty.</summary>
        public static Action<string> SceneBuilder;
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static string scene;
        public static bool hasQuit;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static double time;
        internal static int frame;
        internal static string pending;
        internal static AsyncOperation loading;
        static bool building;

        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public double due;
            public float repeat;
            public int frame;
        }

        public static IEnumerable<GameObject> Objects => objects;

        public static IEnumerable<MonoBehaviour> Scripts =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>Drops the old scene with its invokes and coroutines, builds the new one, then Awake and Start.</summary>
        public static void LoadScene(string name)
        {
            objects.Clear();
            timers.Clear();
            pending = null;
            loading = null;
            scene = name;
            building = true;
            SceneBuilder?.Invoke(name);
            building = false;
            foreach (var gameObject in objects.ToList()) Awaken(gameObject);
            foreach (var script in Scripts) Begin(script);
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / frameTime); i > 0; i--) Frame();
        }

        /// <summary>Holds a key down for one frame.</summary>
        public static void Press(KeyCode key)
        {
            keys.Add(key);
            Frame();
            keys.Clear();
        }

        /// <summary>
        /// Each frame advances a fixed 0.02 s times timeScale and calls FixedUpdate once, and only
        /// while timeScale is above zero. Unity times frames by real time and runs FixedUpdate on
        /// its own fixed step, zero or more times a frame.
        /// </summary>
        public static void Frame()
        {
            frame++;
            Time.deltaTime = frameTime * Time.timeScale;
            time += Time.deltaTime;
            if (Time.timeScale > 0) Broadcast("FixedUpdate");
            Broadcast("Update");
            foreach (var timer in timers.ToList())
            {
                if (!timers.Contains(timer) || timer.frame >= frame || timer.due > time + 1e-6) continue;
                if (timer.routine != null) Step(timer);
                else
                {
                    if (timer.repeat < 0) timers.Remove(timer);
                    else timer.due += timer.repeat;
                    Send(timer.owner, timer.method);
                }
            }
            if (loading != null)
            {
                // Progress here rises by 0.1 a frame up to 0.9, whatever the scene, so an allowed
                // load happens about ten frames after LoadSceneAsync; in Unity, progress follows
                // the real load.
                if (loading.allowSceneActivation && loading.progress >= 0.9f)
                {
                    pending = loading.scene;
                    loading.progress = 1f;
                    loading.isDone = true;
                }
                else loading.progress = Math.Min(0.9f, loading.progress + 0.1f);
            }
            if (pending != null) LoadScene(pending);
        }

        /// <summary>Calls a script's method by name, public or private, as Unity's messages do.</summary>
        public static void Send(object target, string method, params object[] args)
        {
            try
            {
                target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine("[error] " + e.InnerException);
            }
        }

        static void Broadcast(string method)
        {
            foreach (var script in Scripts)
            {
                if (!script.gameObject.activeInHierarchy) continue;
                Begin(script);
                Send(script, method);
            }
        }

        static void Begin(MonoBehaviour script)
        {
            if (script.started) return;
            script.started = true;
            Send(script, "Start");
        }

        internal static void Awaken(GameObject gameObject)
        {
            if (building || !gameObject.activeInHierarchy) return;
            foreach (var script in gameObject.components.OfType<MonoBehaviour>().Where(s => !s.awake).ToList())
            {
                script.awake = true;
                Send(script, "Awake");
            }
            for (int i = 0; i < gameObject.transform.childCount; i++) Awaken(gameObject.transform.GetChild(i).gameObject);
        }

        /// <summary>Runs a coroutine to its next yield: null waits a frame, WaitForSeconds scaled time.</summary>
        internal static void Step(Timer timer)
        {
            timers.Remove(timer);
            if (!timer.owner.gameObject.activeInHierarchy) return;
            try
            {
                if (!timer.routine.MoveNext()) return;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("[error] " + e);
                return;
            }
            timer.due = time + ((timer.routine.Current as WaitForSeconds)?.seconds ?? 0);
            timer.frame = frame;
            timers.Add(timer);
        }

        /// <summary>
        /// The object and all its children go at once, while Unity's Destroy takes effect only
        /// after the current Update loop.
        /// </summary>
        internal static void Destroy(GameObject gameObject)
        {
            if (gameObject == null) return;
            gameObject.transform.parent = null;
            var gone = new List<GameObject> { gameObject };
            for (int i = 0; i < gone.Count; i++)
                for (int c = 0; c < gone[i].transform.childCount; c++) gone.Add(gone[i].transform.GetChild(c).gameObject);
            objects.RemoveAll(gone.Contains);
            timers.RemoveAll(t => gone.Contains(t.owner.gameObject));
        }
    }
}
