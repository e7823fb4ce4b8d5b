// The engine stand-in's core, driven by the host: the live objects of the implicit scene, script
// calls (Awake/Start/Update/LateUpdate, messages, Invoke), the frame loop with simulated time, scene
// loading, prefabs and taps. The host builds each scene's script objects and calls Step to run frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace EngineStandIn
{
    public static partial class Engine
    {
        /// <summary>Seconds of game time in one frame.</summary>
        public const float FrameTime = 1f / 60f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        static readonly HashSet<string> removedNames = new HashSet<string>();
        static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(Object target, float at)> lateDestroys = new List<(Object, float)>();
        static List<MonoBehaviour> pendingAwake;

        public static int Frame { get; private set; }
        public static bool QuitRequested { get; set; }
        public static readonly Dictionary<string, Object> Prefabs = new Dictionary<string, Object>();

        /// <summary>The name of the object under the finger, while the host taps or holds it.</summary>
        public static string Pointer { get; internal set; }

        internal static IEnumerable<GameObject> AllObjects() { return objects.ToList(); }

        internal static void Register(GameObject g) { objects.Add(g); }

        /// <summary>Forgets every object, script, preference read and setting of a previous run, as a new
        /// start of the program would.</summary>
        public static void Reset()
        {
            objects.Clear(); scripts.Clear(); removedNames.Clear(); invokes.Clear(); lateDestroys.Clear();
            Prefabs.Clear(); buttons.Clear(); Coroutines.Clear(); Clips.Clear(); Scenes.Clear(); Screen.Clear();
            Frame = 0; QuitRequested = false; Pointer = null; pendingAwake = null;
            Time.time = 0; Time.deltaTime = 0; Time.realtimeSinceStartup = 0; Time.timeScale = 1;
            Input.down = Input.held = Input.up = Input.backUp = false;
            TouchScreenKeyboard.open = null;
            PlayerPrefs.Reload();
        }

        /// <summary>Makes the randomness of the game repeatable.</summary>
        public static void Seed(int seed) { UnityEngine.Random.rng = new System.Random(seed); }

        /// <summary>Registers a prefab for Resources.Load: Instantiate builds a fresh copy with the builder.</summary>
        public static GameObject Prefab(string path, Action<GameObject> build)
        {
            var template = new GameObject(path, true);
            template.prefabBuilder = () =>
            {
                var g = new GameObject(path + "(Clone)");
                build(g);
                return g;
            };
            Prefabs[path] = template;
            return template;
        }

        internal static Object Instantiate(Object original)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            var g = original as GameObject;
            if (g == null || g.prefabBuilder == null) throw new NotSupportedException("only registered prefabs are instantiated here: " + original.name);
            return Build(g.prefabBuilder);
        }

        /// <summary>Runs a builder with Awake held back until all of its objects and fields are set, as a
        /// scene's objects are all present before their scripts wake.</summary>
        public static T Build<T>(Func<T> builder)
        {
            bool outer = pendingAwake == null;
            if (outer) pendingAwake = new List<MonoBehaviour>();
            T result = builder();
            if (outer)
            {
                var wake = pendingAwake;
                pendingAwake = null;
                foreach (var s in wake) Wake(s);
            }
            return result;
        }

        internal static void Attached(Component c)
        {
            if (!(c is MonoBehaviour s)) return;
            scripts.Add(s);
            if (pendingAwake != null) pendingAwake.Add(s);
            else Wake(s);
        }

        static void Wake(MonoBehaviour s)
        {
            if (s.awoken || s.destroyed || !s.gameObject.activeInHierarchy) return;
            s.awoken = true;
            Call(s, "Awake");
        }

        internal static void Activated(GameObject g)
        {
            foreach (var d in SelfAndDescendants(g))
                foreach (var s in d.components.OfType<MonoBehaviour>()) Wake(s);
        }

        internal static bool MadeOnLookup(Type t)
        {
            return typeof(Component).IsAssignableFrom(t) && !typeof(MonoBehaviour).IsAssignableFrom(t) && t.Assembly == typeof(Engine).Assembly && t != typeof(Transform);
        }

        internal static bool MayInvent(string name)
        {
            return !name.EndsWith("(Clone)") && !removedNames.Contains(name);
        }

        internal static GameObject FindOrMake(string name)
        {
            var same = objects.Where(g => g.name == name && !g.destroyed).ToList();
            var active = same.FirstOrDefault(g => g.activeInHierarchy);
            if (active != null) return active;
            if (same.Count > 0 || !MayInvent(name)) return null;
            return new GameObject(name);
        }

        internal static IEnumerable<GameObject> SelfAndDescendants(GameObject g)
        {
            yield return g;
            foreach (var c in g.transform.children.ToList())
                foreach (var d in SelfAndDescendants(c.gameObject)) yield return d;
        }

        internal static IEnumerable<T> InChildren<T>(GameObject g) where T : class
        {
            return SelfAndDescendants(g).Where(d => d.activeInHierarchy).SelectMany(d => d.components).Where(c => !c.destroyed).OfType<T>();
        }

        internal static void KeepOnLoad(Object o)
        {
            var g = o as GameObject ?? (o as Component)?.gameObject;
            if (g == null) return;
            while (g.transform.parent != null) g = g.transform.parent.gameObject;
            g.keepOnLoad = true;
        }

        internal static void Destroy(Object o, float t = 0)
        {
            if (o is null) return;
            if (t > 0) { lateDestroys.Add((o, Time.time + t)); return; }
            if (o is GameObject g)
            {
                removedNames.Add(g.name);
                Remove(g);
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void Remove(GameObject g)
        {
            foreach (var d in SelfAndDescendants(g).ToList())
            {
                d.destroyed = true;
                foreach (var c in d.components) c.destroyed = true;
                objects.Remove(d);
            }
            if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
            scripts.RemoveAll(s => s.destroyed);
        }

        internal static MethodInfo FindMethod(Type type, string name, int argCount, object arg = null)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    var ps = m.GetParameters();
                    if (ps.Length != argCount) continue;
                    if (argCount == 1 && arg != null && !ps[0].ParameterType.IsInstanceOfType(arg)) continue;
                    return m;
                }
            }
            return null;
        }

        /// <summary>Calls a script's method by name, as the engine calls its messages; an exception is logged
        /// and the frame goes on.</summary>
        internal static bool Call(MonoBehaviour s, string method, object arg = null, bool hasArg = false)
        {
            var m = FindMethod(s.GetType(), method, hasArg ? 1 : 0, arg)
                ?? (hasArg ? null : FindMethod(s.GetType(), method, 1));
            if (m == null) return false;
            try
            {
                object result = m.Invoke(s, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (result is System.Collections.IEnumerator routine) Coroutines.Start(s, routine, null);
            }
            catch (TargetInvocationException e)
            {
                Screen.Exception(e.InnerException, s, method);
            }
            return true;
        }

        internal static void Send(GameObject g, string method, object value, bool hasArg, SendMessageOptions options)
        {
            bool received = false;
            foreach (var s in g.components.OfType<MonoBehaviour>().ToList())
                received |= Call(s, method, value, hasArg);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        /// <summary>Sends a message to every script of every active object, as the engine does for
        /// application events such as OnApplicationPause.</summary>
        public static void SendToAll(string method, object value)
        {
            foreach (var s in scripts.ToList())
                if (!s.destroyed && s.gameObject.activeInHierarchy) Call(s, method, value, true);
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time) { invokes.Add((owner, method, Time.time + time)); }
        internal static void CancelInvoke(MonoBehaviour owner, string method) { invokes.RemoveAll(i => i.owner == owner && i.method == method); }

        static IEnumerable<MonoBehaviour> Running()
        {
            return scripts.ToList().Where(s => !s.destroyed && s.enabled && s.gameObject.activeInHierarchy);
        }

        /// <summary>Runs one frame: Start for new scripts, Update, coroutines, Invoke, animations, LateUpdate,
        /// end-of-frame coroutines, then a pending scene load.</summary>
        public static void Step()
        {
            Frame++;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += FrameTime;

            foreach (var s in Running())
            {
                if (!s.awoken) Wake(s);
                if (!s.started) { s.started = true; Call(s, "Start"); }
            }
            foreach (var s in Running()) if (s.started) Call(s, "Update");
            Coroutines.Resume(false);

            foreach (var i in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(i);
                if (!i.owner.destroyed) Call(i.owner, i.method);
            }
            foreach (var d in lateDestroys.Where(d => d.at <= Time.time).ToList())
            {
                lateDestroys.Remove(d);
                Destroy(d.target);
            }

            Clips.Advance();
            foreach (var s in Running()) if (s.started) Call(s, "LateUpdate");
            Coroutines.Resume(true);
            Taps.EndFrame();
            Scenes.LoadPending();
        }

        /// <summary>Runs frames for that many seconds of game time.</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        /// <summary>Runs frames until the condition holds (true) or the seconds of game time run out (false).</summary>
        public static bool RunUntil(Func<bool> condition, float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                if (condition()) return true;
                Step();
            }
            return condition();
        }

        /// <summary>The script of that type on the active object of that name, or null.</summary>
        public static T Script<T>(string objectName) where T : class
        {
            return objects.Where(g => g.name == objectName && g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }

        /// <summary>The component of that type the object has, without making one.</summary>
        public static T Existing<T>(GameObject g) where T : class { return g.components.OfType<T>().FirstOrDefault(); }

        /// <summary>The clips an animation is playing, with their normalized times.</summary>
        public static string[] PlayingClips(Animation a) { return a.states.Where(s => s.playing).Select(s => s.name + " at " + s.normalizedTime.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture)).ToArray(); }
    }
}
