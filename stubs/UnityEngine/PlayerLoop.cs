// Stand-in for the Unity engine's player loop (not the engine itself): frames, coroutines, game
// time and scene loading, run by the host one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Keeps each created object until it is killed, along with pending destroys and coroutines, in
    /// static lists that RunFrame walks once per call, and finds script methods by name through
    /// reflection, caching each lookup per type.
    /// </summary>
    public static class PlayerLoop
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Action> nextFrame = new List<Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frame;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public Func<bool> due;
        }

        /// <summary>
        /// One frame of 1/30 s of game time: what was left for this frame, Awake for behaviours new
        /// on active objects, Start, Update, the coroutines that are due, LateUpdate, then the
        /// destroys that are due.
        /// </summary>
        public static void RunFrame()
        {
            frame++;
            Time.time += Time.deltaTime;
            Action[] actions = nextFrame.ToArray();
            nextFrame.Clear();
            foreach (Action action in actions)
            {
                Guard(action);
            }
            foreach (Behaviour b in Live(b => !b.awoken))
            {
                b.awoken = true;
                Call(b, "Awake");
                if (b.enabled)
                {
                    Call(b, "OnEnable");
                }
            }
            foreach (Behaviour b in Live(b => b.awoken && !b.started && b.enabled))
            {
                b.started = true;
                Call(b, "Start");
            }
            Phase("Update");
            foreach (Routine routine in routines.ToArray())
            {
                // Unlike Unity, a coroutine keeps running when its object is deactivated, and only
                // destroying the owner ends it.
                if (routine.owner.destroyed)
                {
                    routines.Remove(routine);
                }
                else if (routine.due())
                {
                    Step(routine);
                }
            }
            Phase("LateUpdate");
            foreach (var destroy in destroys.ToArray())
            {
                if (destroy.at <= Time.time)
                {
                    destroys.Remove(destroy);
                    Kill(destroy.obj);
                }
            }
        }

        /// <summary>Clears all engine state, so that the next start is a clean one.</summary>
        public static void Reset()
        {
            foreach (GameObject o in objects.ToArray())
            {
                Kill(o);
            }
            destroys.Clear();
            routines.Clear();
            nextFrame.Clear();
            frame = 0;
            Time.time = 0;
            Time.timeScale = 1;
            AudioListener.volume = 1;
            Input.Clear();
            PlayerPrefs.Open(null);
            SceneManager.Clear();
        }

        internal static void NextFrame(Action action)
        {
            nextFrame.Add(action);
        }

        internal static void Call(Component target, string methodName, object value = null)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, methodName), out MethodInfo method))
            {
                method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(type, methodName)] = method;
            }
            if (method != null)
            {
                Guard(() => method.Invoke(target, method.GetParameters().Length == 1 ? new[] { value } : null));
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            bool more = false;
            Guard(() => more = routine.body.MoveNext());
            if (!more)
            {
                routines.Remove(routine);
                return;
            }
            object current = routine.body.Current;
            int started = frame;
            if (current is WaitForSeconds wait)
            {
                float until = Time.time + wait.seconds;
                routine.due = () => Time.time >= until;
            }
            else if (current is WWW www)
            {
                routine.due = () => www.isDone;
            }
            else
            {
                // Any other yielded value, a nested IEnumerator included, waits one frame, whereas
                // Unity runs a yielded IEnumerator to its end first.
                routine.due = () => frame > started;
            }
        }

        static void Phase(string methodName)
        {
            foreach (Behaviour b in Live(b => b.started && b.enabled))
            {
                if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy)
                {
                    Call(b, methodName);
                }
            }
        }

        static List<Behaviour> Live(Func<Behaviour, bool> when)
        {
            List<Behaviour> live = new List<Behaviour>();
            foreach (GameObject o in objects.ToArray())
            {
                if (o.activeInHierarchy)
                {
                    foreach (Component c in o.components.ToArray())
                    {
                        if (c is Behaviour b && !b.destroyed && when(b))
                        {
                            live.Add(b);
                        }
                    }
                }
            }
            return live;
        }

        internal static void Kill(Object obj)
        {
            // No OnDestroy or OnDisable is called, unlike Unity.
            obj.destroyed = true;
            if (obj is GameObject o)
            {
                objects.Remove(o);
                foreach (Component c in o.components)
                {
                    c.destroyed = true;
                }
                foreach (Transform child in o.transform.children.ToArray())
                {
                    Kill(child.gameObject);
                }
                o.transform.parent = null;
            }
        }

        // As the engine does, an exception in a script is printed and the frame goes on.
        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("[error] " + (e is TargetInvocationException ? e.InnerException : e));
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float time;

        public static float deltaTime
        {
            // Each frame is a fixed 1/30 s scaled by timeScale, whereas Unity measures each
            // frame's real duration.
            get { return timeScale / 30f; }
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        public float progress;
        public bool isDone;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static Scene active;

        /// <summary>For the host: the scene at that build index, as the build settings list it.</summary>
        public static void Register(int buildIndex, string name, Action build)
        {
            scenes[buildIndex] = (name, build);
        }

        public static Scene GetActiveScene()
        {
            return active;
        }

        /// <summary>Destroys every root object not kept by DontDestroyOnLoad and builds the scene.</summary>
        public static void LoadScene(int buildIndex)
        {
            // The old scene goes and the new one is built at once, whereas Unity's LoadScene takes
            // effect in the next frame.
            foreach (GameObject o in PlayerLoop.objects.ToArray())
            {
                if (o.transform.parent is null && !o.keep)
                {
                    PlayerLoop.Kill(o);
                }
            }
            active = new Scene { name = scenes[buildIndex].name, buildIndex = buildIndex };
            scenes[buildIndex].build();
        }

        /// <summary>The load happens at the start of the next frame.</summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            AsyncOperation operation = new AsyncOperation();
            PlayerLoop.NextFrame(() =>
            {
                LoadScene(sceneBuildIndex);
                operation.progress = 1;
                operation.isDone = true;
            });
            return operation;
        }

        internal static void Clear()
        {
            scenes.Clear();
            active = default(Scene);
        }
    }
}
