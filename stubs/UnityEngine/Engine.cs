// Stand-in for the Unity engine's player loop, and the host's handle on it: scene loading, one
// frame at a time, input, contacts and focus. Not the engine; it calls the game's scripts as the
// engine does, with no rendering and no collision detection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double due;
            internal float rate;
        }

        internal class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            internal int frame;
            internal double until;

            /// <summary>
            /// Runs to the next yield; false once the routine ends.
            /// </summary>
            internal bool Step()
            {
                if (!Run(owner, () => body.MoveNext()))
                    return false;
                frame = Engine.frame;
                until = body.Current is WaitForSecondsRealtime wait ? realtime + wait.seconds : 0;
                return true;
            }

            internal bool Due(bool endOfFrame)
            {
                if (body.Current is WaitForEndOfFrame)
                    return endOfFrame;
                if (endOfFrame || frame == Engine.frame)
                    return false;
                if (body.Current is WaitUntil wait)
                    return wait.predicate();
                return realtime >= until;
            }
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroying = new List<Object>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static string loading;
        static bool building;
        internal static int frame;
        internal static double time, realtime;

        /// <summary>
        /// False once Application.Quit is called.
        /// </summary>
        public static bool running;

        /// <summary>
        /// Registers the code that builds a scene's objects under the scene's name.
        /// </summary>
        public static void Register(string scene, Action build)
        {
            scenes[scene] = build;
        }

        /// <summary>
        /// Starts the game: everything is reset, the scene is loaded and the game gains focus.
        /// </summary>
        public static void Start(string scene)
        {
            running = true;
            frame = 0;
            time = realtime = 0;
            Time.timeScale = 1;
            Input.Reset();
            PlayerPrefs.Load();
            Load(scene);
            Focus(true);
        }

        /// <summary>
        /// Keeps a prefab, built in the scene code, out of the running scene, as assets are.
        /// </summary>
        public static GameObject Asset(GameObject prefab)
        {
            prefab.asset = true;
            return prefab;
        }

        public static void Touch(Vector2 position, TouchPhase phase)
        {
            Input.next.Add(new Touch { position = position, phase = phase });
        }

        public static void Press(KeyCode key)
        {
            Input.pressed.Add(key);
            Input.held.Add(key);
        }

        public static void Release(KeyCode key)
        {
            Input.held.Remove(key);
        }

        public static void Focus(bool focus)
        {
            foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>())
                Call(script, "OnApplicationFocus", focus);
        }

        /// <summary>
        /// Delivers the start (or end) of a contact to both sides, each with the other's collider.
        /// </summary>
        public static void Contact(GameObject a, GameObject b, bool enter)
        {
            string message = enter ? "OnTriggerEnter2D" : "OnTriggerExit2D";
            a.SendMessage(message, b.GetComponent<Collider2D>());
            b.SendMessage(message, a.GetComponent<Collider2D>());
        }

        /// <summary>
        /// One frame of 0.02 s: Start where due, a physics step unless paused, Update, Invokes,
        /// coroutines, then destruction and scene loading at the end of the frame.
        /// </summary>
        public static void Frame()
        {
            frame++;
            time += Time.deltaTime;
            realtime += 0.02;
            Input.Next();
            Send(null);
            if (Time.timeScale > 0)
            {
                Send("FixedUpdate");
                Physics2D.Step();
            }
            Send("Update");
            foreach (Invocation invocation in invokes.ToArray())
            {
                if (invocation.due > time || !invocation.owner)
                    continue;
                Call(invocation.owner, invocation.method);
                invocation.due += invocation.rate;
                if (invocation.rate < 0)
                    invokes.Remove(invocation);
            }
            Resume(false);
            Resume(true);
            Input.Reset();
            foreach (Object obj in destroying.ToArray())
                Kill(obj as GameObject);
            destroying.Clear();
            invokes.RemoveAll(i => !i.owner);
            routines.RemoveAll(r => !r.owner);
            if (loading != null)
                Load(loading);
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Routine routine in routines.ToArray())
            {
                if (routines.Contains(routine) && routine.owner && routine.Due(endOfFrame) && !routine.Step())
                    routines.Remove(routine);
            }
        }

        static void Load(string scene)
        {
            foreach (GameObject obj in objects.ToArray())
                Kill(obj);
            invokes.Clear();
            routines.Clear();
            destroying.Clear();
            loading = null;
            building = true;
            scenes[scene]();
            building = false;
            foreach (GameObject obj in objects.ToArray())
                Wake(obj);
        }

        static void Kill(GameObject obj)
        {
            if (obj == null || obj.destroyed)
                return;
            obj.destroyed = true;
            obj.components.ForEach(c => c.destroyed = true);
            foreach (Transform child in obj.transform.children.ToArray())
                Kill(child.gameObject);
            obj.transform.Attach(null);
            objects.Remove(obj);
        }

        /// <summary>
        /// Awake for the scripts of an active object of the running scene and its children, once.
        /// </summary>
        internal static void Wake(GameObject obj)
        {
            if (building || !obj.inScene || !obj.activeInHierarchy)
                return;
            foreach (Component component in obj.components.ToArray())
            {
                if (component is MonoBehaviour script && !script.awoken)
                {
                    script.awoken = true;
                    Call(script, "Awake");
                }
            }
            foreach (Transform child in obj.transform.children.ToArray())
                Wake(child.gameObject);
        }

        /// <summary>
        /// Sends a message to every live script, each started before its first call.
        /// </summary>
        static void Send(string message)
        {
            foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (!script.destroyed && script.gameObject.activeInHierarchy)
                {
                    Wake(script.gameObject);
                    if (!script.started)
                    {
                        script.started = true;
                        Call(script, "Start");
                    }
                    if (message != null)
                        Call(script, message);
                }
            }
        }

        /// <summary>
        /// Calls a script's method by name, private or public, if it has one. As in the engine, an
        /// exception is logged and the frame goes on.
        /// </summary>
        internal static void Call(MonoBehaviour script, string name, params object[] args)
        {
            string key = script.GetType().FullName + "." + name;
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                method = script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[key] = method;
            }
            if (method != null)
                Run(script, () => method.Invoke(script, method.GetParameters().Length == 0 ? null : args) != null);
        }

        static bool Run(MonoBehaviour script, Func<bool> action)
        {
            try
            {
                return action();
            }
            catch (Exception e)
            {
                Exception error = e is TargetInvocationException ? e.InnerException : e;
                Console.WriteLine(error.GetType().Name + " in " + script.GetType().Name + ": " + error.Message);
                return false;
            }
        }
    }
}
