// A plain stand-in for the Unity engine, not Unity: the frame loop that the host drives, one Step a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FixedStep = 0.02f;
        internal static float time;
        static List<Component> components = new List<Component>();
        static readonly List<(GameObject obj, float due)> timed = new List<(GameObject, float)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static int sceneToLoad = -1;

        internal static void Register(Component c) => components.Add(c);

        internal static bool Live(Component c) => !c.destroyed && c.gameObject.activeInHierarchy;

        internal static IEnumerable<T> Live<T>() where T : Component => components.OfType<T>().Where(Live).ToList();

        // Clears everything, registers the scenes by build index and loads scene 0.
        public static void Start(params Action[] scenes)
        {
            components.ForEach(c => c.destroyed = true);
            components.Clear();
            timed.Clear();
            Physics.touching.Clear();
            Input.Hold();
            Input.EndFrame();
            Time.timeScale = 1f;
            time = 0f;
            Application.quitRequested = false;
            SceneManager.scenes = scenes;
            SceneManager.Build(0);
        }

        /// <summary>
        /// This loop calls Start and Update but never FixedUpdate or LateUpdate, which Unity also
        /// calls, and it steps physics once per frame with Time.deltaTime rather than in fixed
        /// steps.
        /// </summary>
        public static void Step()
        {
            foreach (MonoBehaviour m in Live<MonoBehaviour>().Where(m => !m.started))
            {
                m.started = true;
                Call(m, "Start");
            }
            Physics.Step(Time.deltaTime);
            foreach (MonoBehaviour m in Live<MonoBehaviour>().Where(m => m.started))
            {
                if (Live(m)) Call(m, "Update");
            }
            foreach (Animator a in Live<Animator>())
            {
                a.Step(Time.deltaTime);
            }
            time += Time.deltaTime;
            foreach (var t in timed.Where(t => t.due <= time).ToList())
            {
                timed.Remove(t);
                t.obj.transform.SetParent(null);
                t.obj.Kill();
            }
            Input.EndFrame();
            if (sceneToLoad >= 0)
            {
                components.Where(c => c is Transform t && t.parent == null).ToList().ForEach(c => c.gameObject.Kill());
                SceneManager.Build(sceneToLoad);
                sceneToLoad = -1;
            }
            components.RemoveAll(c => c.destroyed);
        }

        internal static void Destroy(GameObject obj, float t) => timed.Add((obj, time + Math.Max(t, 0f)));

        // Calls a script's method by name, as Unity does for Start, Update, messages and animation events.
        internal static void Call(MonoBehaviour m, string method, params object[] args)
        {
            // Methods are cached and matched by name and argument count only, not by argument
            // types.
            var key = (m.GetType(), method, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo info))
            {
                methods[key] = info = m.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(i => i.Name == method && i.GetParameters().Length == args.Length);
            }
            try
            {
                // A script with no matching method is skipped quietly, as Unity skips missing
                // messages.
                info?.Invoke(m, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        // Sends a message to every live script on the object.
        internal static void Send(GameObject obj, string method, params object[] args)
        {
            foreach (MonoBehaviour m in obj.components.OfType<MonoBehaviour>().ToList())
            {
                if (Live(m)) Call(m, method, args);
            }
        }
    }
}
