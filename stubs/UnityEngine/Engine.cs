// The host-facing side of the engine stand-in (not the engine's API): the host registers the
// build's scenes, runs frames with their input, delivers contacts and hears what the engine reports.
// Messages go by name, as the engine sends them: Awake and Main as an object loads, Start before a
// behaviour's first frame, then FixedUpdate (every 0.02 s of scaled time), Update, coroutines,
// LateUpdate and OnGUI each frame; destroys and level loads take effect at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Scene
    {
        public string Name { get; }
        public Action Build { get; }
        public Scene(string name, Action build) { Name = name; Build = build; }
    }

    /// <summary>The input of one frame.</summary>
    public sealed class FrameInput
    {
        public readonly List<Touch> touches = new List<Touch>();
        public Vector2 mouse;
        public bool mouseHeld, mouseDown, mouseUp;
        public readonly List<KeyCode> keys = new List<KeyCode>();
    }

    public static class Engine
    {
        public const float FrameTime = 1 / 60f, FixedStep = 0.02f;
        /// <summary>Scene loads, sounds, URLs opened, quit and errors, as they happen.</summary>
        public static Action<string> Reported;
        /// <summary>Debug.Log and print.</summary>
        public static Action<string> Log = Console.Error.WriteLine;
        public static bool quit;

        internal static readonly List<Scene> scenes = new List<Scene>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(GameObject a, GameObject b, int steps)> stays = new List<(GameObject, GameObject, int)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool building;
        internal static int pendingLevel = -1;
        internal static float realTime;
        static float fixedTime;

        internal static void Report(string line) => Reported?.Invoke(line);

        /// <summary>Starts the player afresh: the build's scenes, the preferences file, then scene 0
        /// (whose load clears the previous run's objects, coroutines and contacts).</summary>
        public static void Start(IEnumerable<Scene> build, string prefsFile)
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            scenes.Clear();
            scenes.AddRange(build);
            quit = false;
            Time.time = Time.deltaTime = realTime = fixedTime = 0;
            Time.timeScale = 1;
            Input.currentTouches = new Touch[0];
            Input.mouseHeld = Input.mouseDown = Input.mouseUp = false;
            Input.keysDown.Clear();
            Input.multiTouchEnabled = true;
            AudioListener.pause = false;
            PlayerPrefs.Load(prefsFile);
            Load(0);
        }

        /// <summary>Runs one frame of 1/60 s with this input.</summary>
        public static void Frame(FrameInput input = null)
        {
            input = input ?? new FrameInput();
            Input.currentTouches = input.touches.ToArray();
            Input.mousePosition = input.mouse;
            Input.mouseHeld = input.mouseHeld;
            Input.mouseDown = input.mouseDown;
            Input.mouseUp = input.mouseUp;
            Input.keysDown.Clear();
            Input.keysDown.UnionWith(input.keys);
            realTime += FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;

            foreach (var behaviour in Behaviours(false).Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start", null);
            }
            fixedTime += Time.deltaTime;
            while (fixedTime >= FixedStep - 1e-6f)
            {
                fixedTime -= FixedStep;
                // Time.deltaTime keeps the frame's scaled 1/60 s while FixedUpdate runs. In Unity,
                // inside FixedUpdate it reads as the fixed step, 0.02 s by default.
                Broadcast("FixedUpdate");
                DeliverStays();
            }
            Broadcast("Update");
            RunCoroutines();
            Broadcast("LateUpdate");
            // OnGUI is called once a frame here. Unity calls it at least twice a frame, for a
            // Layout and a Repaint event, and again for each input event.
            Broadcast("OnGUI");
            EndOfFrame();
        }

        /// <summary>A contact between two objects, sent to both as the engine sends it:
        /// OnCollisionEnter/Stay, OnTriggerEnter/Stay/Exit, or OnParticleCollision (a is the particle system).</summary>
        public static void Contact(GameObject a, GameObject b, string message)
        {
            foreach (var (to, from) in new[] { (a, b), (b, a) })
            {
                if (to == null || !to.activeInHierarchy) continue;
                object argument = message.StartsWith("OnCollision") ? new Collision { gameObject = from }
                    : message.StartsWith("OnTrigger") ? from.collider : (object)from;
                foreach (var behaviour in to.components.OfType<MonoBehaviour>().ToList())
                    if (!behaviour.destroyed) Call(behaviour, message, argument);
            }
        }

        /// <summary>The two stay in contact for this many physics steps: OnTriggerStay when either
        /// collider is a trigger, else OnCollisionStay.</summary>
        public static void Stay(GameObject a, GameObject b, int steps) => stays.Add((a, b, steps));
        public static int PendingStays => stays.Count;

        /// <summary>Every PlayerPrefs key with its typed value.</summary>
        public static IEnumerable<KeyValuePair<string, object>> Prefs => PlayerPrefs.values;

        /// <summary>The components of that type on the scene's active objects.</summary>
        public static IEnumerable<T> Components<T>() where T : Component =>
            objects.Where(o => !o.prefab && o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).Where(c => !c.destroyed).ToList();

        /// <summary>Keeps the object and its children out of the scene: it is found by nothing and gets no messages.</summary>
        public static void MakePrefab(GameObject go)
        {
            go.prefab = true;
            foreach (Transform child in go.transform) MakePrefab(child.gameObject);
        }

        static void DeliverStays()
        {
            for (int i = 0; i < stays.Count; i++)
            {
                var (a, b, steps) = stays[i];
                bool trigger = (a.collider != null && a.collider.isTrigger) || (b.collider != null && b.collider.isTrigger);
                Contact(a, b, trigger ? "OnTriggerStay" : "OnCollisionStay");
                stays[i] = (a, b, steps - 1);
            }
            stays.RemoveAll(s => s.steps <= 0);
        }

        static IEnumerable<MonoBehaviour> Behaviours(bool started) =>
            Components<MonoBehaviour>().Where(b => b.awoken && b.enabled && (!started || b.started));

        static void Broadcast(string message)
        {
            foreach (var behaviour in Behaviours(true))
                if (!behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                    Call(behaviour, message, null);
        }

        /// <summary>Calls the method of that name (any visibility), with the argument when it takes one.
        /// A coroutine that it returns is started. An exception is reported and the frame goes on.</summary>
        internal static bool Call(MonoBehaviour behaviour, string name, object argument)
        {
            var key = (behaviour.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var type = key.Item1; method == null && type != null; type = type.BaseType)
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                methods[key] = method;
            }
            if (method == null) return false;
            try
            {
                var result = method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { argument });
                if (result is IEnumerator routine) StartCoroutine(behaviour, routine);
            }
            catch (TargetInvocationException e)
            {
                ReportError(behaviour.GetType().Name + "." + name, e.InnerException);
            }
            return true;
        }

        static void ReportError(string where, Exception e) => Report("error: " + where + ": " + e.GetType().Name + ": " + e.Message);

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        static void Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
                c.waiting = c.routine.Current;
                if (c.waiting is WaitForSeconds wait) c.waitUntil = Time.time + wait.seconds;
            }
            catch (Exception e)
            {
                c.done = true;
                ReportError(c.owner.GetType().Name + " coroutine", e);
            }
        }

        static void RunCoroutines()
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                bool ready = c.waiting is WaitForSeconds ? Time.time >= c.waitUntil
                    : c.waiting is WWW www ? www.Finish()
                    : c.waiting is Coroutine inner ? inner.done : true;
                if (ready) Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        static void EndOfFrame()
        {
            foreach (var system in Components<ParticleSystem>())
                if (system.isPlaying) system.particleCount++;
            foreach (var obj in destroyQueue.ToList())
            {
                if (obj is GameObject go) DestroyHierarchy(go, true);
                else if (obj is Component component && !(component is Transform))
                {
                    component.destroyed = true;
                    component.gameObject.components.Remove(component);
                }
            }
            destroyQueue.Clear();
            if (pendingLevel >= 0) Load(pendingLevel);
        }

        static void DestroyHierarchy(GameObject go, bool detach)
        {
            if (detach) go.transform.parent?.children.Remove(go.transform);
            go.destroyed = true;
            foreach (var component in go.components) component.destroyed = true;
            foreach (var child in go.transform.children) DestroyHierarchy(child.gameObject, false);
            objects.Remove(go);
        }

        static void Load(int index)
        {
            pendingLevel = -1;
            foreach (var go in objects.ToList()) DestroyHierarchy(go, false);
            objects.Clear();
            coroutines.Clear();
            stays.Clear();
            destroyQueue.Clear();
            Application.loadedLevel = index;
            Report("loaded: " + scenes[index].Name);
            building = true;
            try { scenes[index].Build(); }
            finally { building = false; }
            foreach (var go in objects.Where(o => o.transform.parent == null).ToList()) WakeHierarchy(go);
        }

        internal static void WakeHierarchy(GameObject go)
        {
            if (go.prefab || !go.activeInHierarchy) return;
            foreach (var component in go.components.ToList()) Wake(component);
            foreach (var child in go.transform.children.ToList()) WakeHierarchy(child.gameObject);
        }

        /// <summary>Awake, then Main (UnityScript's top-level code), once.</summary>
        internal static void Wake(Component component)
        {
            if (component.awoken) return;
            component.awoken = true;
            if (component is MonoBehaviour behaviour)
            {
                Call(behaviour, "Awake", null);
                Call(behaviour, "Main", null);
            }
        }

        internal static bool PathMatches(GameObject go, string path)
        {
            string full = go.name;
            for (var t = go.transform.parent; t != null; t = t.parent) full = t.name + "/" + full;
            return path.StartsWith("/") ? full == path.Substring(1) : full == path || full.EndsWith("/" + path);
        }

        /// <summary>Copies the hierarchy with its components and their serialized fields; references
        /// inside the copy point at the copy.</summary>
        internal static GameObject Clone(GameObject source)
        {
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component from, Component to)>();
            GameObject Copy(GameObject from, Transform parent)
            {
                var to = new GameObject(from.name) { tag = from.tag, activeSelfFlag = from.activeSelfFlag };
                map[from] = to;
                map[from.transform] = to.transform;
                to.transform.localPosition = from.transform.localPosition;
                to.transform.rotation = from.transform.rotation;
                to.transform.localScale = from.transform.localScale;
                if (parent != null)
                {
                    to.transform.parentTransform = parent;
                    parent.children.Add(to.transform);
                }
                foreach (var component in from.components.Skip(1).Where(c => !c.destroyed))
                {
                    var copy = (Component)Activator.CreateInstance(component.GetType(), true);
                    copy.go = to;
                    to.components.Add(copy);
                    map[component] = copy;
                    pairs.Add((component, copy));
                }
                foreach (var child in from.transform.children) Copy(child.gameObject, to.transform);
                return to;
            }
            var root = Copy(source, null);
            foreach (var (from, to) in pairs)
                for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    bool engineType = type.Namespace == "UnityEngine";
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Script fields are copied only when they are public and not
                        // NonSerialized. A private field marked SerializeField keeps the copy's
                        // initial value here, whereas Unity's Instantiate copies it.
                        if (!engineType && (!field.IsPublic || field.IsDefined(typeof(NonSerializedAttribute), false))) continue;
                        var value = field.GetValue(from);
                        if (value is Object o && !ReferenceEquals(o, null) && map.TryGetValue(o, out var mapped)) value = mapped;
                        field.SetValue(to, value);
                    }
                }
            return root;
        }
    }
}
