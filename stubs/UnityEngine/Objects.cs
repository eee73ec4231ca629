// Stand-in for the engine's object model (UnityEngine: Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): objects in a hierarchy, components found by type or name, messages
// sent by name. The engine's loop that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get => objectName; set => objectName = value ?? ""; }

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().Name + ")";

        /// <summary>Takes effect at the end of the frame; on a component it removes it.</summary>
        public static void Destroy(Object obj) { if (!Dead(obj)) Engine.destroyQueue.Add(obj); }
        public static void DestroyObject(Object obj) => Destroy(obj);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var copy = Engine.Clone(source);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.WakeHierarchy(copy);
            return original is GameObject ? copy : copy.GetComponent(original.GetType());
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool prefab;
        /// <summary>
        /// The tag accepts any text here, whereas Unity throws when the tag is not defined in the
        /// project's tag list.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { go = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy => !destroyed && activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelfFlag = value;
            if (value && activeInHierarchy) Engine.WakeHierarchy(this);
        }

        /// <summary>The engine keeps one Rigidbody an object: a second is refused (null).</summary>
        public Component AddComponent(Type type)
        {
            if (type == typeof(Rigidbody) && GetComponent(type) != null) return null;
            var component = (Component)Activator.CreateInstance(type, true);
            component.go = this;
            if (component is MonoBehaviour)
                foreach (var field in type.GetFields().Where(f => f.FieldType == typeof(string) && !f.IsStatic && !f.IsLiteral))
                    if (field.GetValue(component) == null) field.SetValue(component, "");
            components.Add(component);
            if (!Engine.building && !prefab && activeInHierarchy) Engine.Wake(component);
            return component;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public Component GetComponent(string type) => components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public T[] GetComponents<T>() where T : Component => components.OfType<T>().Where(c => !c.destroyed).ToArray();

        public GUIText guiText => GetComponent<GUIText>();
        public GUITexture guiTexture => GetComponent<GUITexture>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Collider collider => GetComponent<Collider>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Light light => GetComponent<Light>();
        public Renderer renderer => GetComponent<Renderer>();

        /// <summary>Active scene objects only; "A/B" matches the end of an object's hierarchy path.</summary>
        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(o => !o.prefab && o.activeInHierarchy && Engine.PathMatches(o, name));

        /// <summary>Calls the method of that name on every behaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
                received |= Engine.Call(behaviour, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Engine.Report("error: SendMessage " + methodName + " has no receiver on " + name);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag => go.tag;

        public Component GetComponent(Type type) => go.GetComponent(type);
        public Component GetComponent(string type) => go.GetComponent(type);
        public T GetComponent<T>() where T : Component => go.GetComponent<T>();

        public GUIText guiText => go.guiText;
        public GUITexture guiTexture => go.guiTexture;
        public Rigidbody rigidbody => go.rigidbody;
        public Collider collider => go.collider;
        public AudioSource audio => go.audio;
        public Light light => go.light;
        public Renderer renderer => go.renderer;
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field in this stub: changing it calls no OnEnable or OnDisable, which Unity does
        /// when a behaviour's enabled state changes.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);

        /// <summary>Runs the routine at once up to its first yield, then once a frame as its waits allow.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waiting;
        internal float waitUntil;
        internal bool done;
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        /// <summary>
        /// Kept apart from the parent, so a child here does not turn when its parent turns, unlike
        /// Unity, where world rotation follows the parent's rotation.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // The world position is only the sum of the parents' positions and localPosition, with
            // no parent rotation or scale applied, whereas Unity applies each parent's full
            // transform.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public Transform root => parentTransform == null ? this : parentTransform.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>A child by name, or by a path of names below this one.</summary>
        public Transform Find(string name)
        {
            Transform found = this;
            foreach (var part in name.Split('/'))
                if ((found = found?.children.FirstOrDefault(c => c.name == part)) == null) return null;
            return found;
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }
}
