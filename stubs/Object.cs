// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform) and for the engine's frame loop, which runs Start, Update and coroutines.
// Not Unity: a plain replacement written from what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Instantiate(original, null, false);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        // Copies the prefab with its children and components; references inside the copied hierarchy point at
        // the copy, [Serializable] values, arrays and lists are copied by value, other references stay shared.
        public static GameObject Instantiate(GameObject original, Transform parent, bool worldPositionStays)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyHierarchy(original, map);
            foreach (var pair in map.Where(p => p.Key is Component))
                foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    field.SetValue(pair.Value, CopyValue(field.GetValue(pair.Key), map));
            copy.transform.SetParent(parent, worldPositionStays);
            return copy;
        }

        static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            // The copy keeps the source's name; Unity's Instantiate adds "(Clone)" to it.
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelf = source.activeSelf };
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => c != source.transform))
                map[c] = copy.AddComponent(c.GetType());
            foreach (Transform child in source.transform.children)
                CopyHierarchy(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj)
                return map.TryGetValue(obj, out Object mapped) ? mapped : obj;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copy.Add(CopyValue(item, map));
                return copy;
            }
            if (value == null || value is string || !value.GetType().IsClass || !value.GetType().IsDefined(typeof(SerializableAttribute)))
                return value;
            object clone = Activator.CreateInstance(value.GetType());
            foreach (FieldInfo field in value.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                field.SetValue(clone, CopyValue(field.GetValue(value), map));
            return clone;
        }

        public static void Destroy(Object obj)
        {
            // Unity destroys any object at the end of the frame; this stub takes only a
            // GameObject, fails on anything else, and detaches the object and drops it from the
            // scene list at once.
            var go = (GameObject)obj;
            go.transform.SetParent(null, true);
            go.Remove();
        }
    }

    public class GameObject : Object
    {
        // Every object of the running scene, children included; prefabs are kept out of it.
        public static readonly List<GameObject> sceneObjects = new List<GameObject>();

        public string tag = "Untagged";
        public int layer;
        public bool activeSelf = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            sceneObjects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// This only sets the flag; Unity also calls OnEnable or OnDisable on the object's scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        // Takes the object and its children out of the scene, so that it serves as a prefab.
        public GameObject Remove()
        {
            sceneObjects.Remove(this);
            foreach (Transform child in transform.children)
                child.gameObject.Remove();
            return this;
        }

        /// <summary>
        /// A tag that no object carries gives null here; Unity throws for a tag that is not defined
        /// in its tag list.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            sceneObjects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            // Unity calls Awake and OnEnable on a script as it is added; this stub calls neither.
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
                return default;
            return components.OfType<T>().Concat(transform.children.Select(t => t.gameObject.GetComponentInChildren<T>()))
                .FirstOrDefault(c => c != null);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        // Calls the method of that name on every script of the object, as the engine does for contacts and
        // animation events.
        public void SendMessage(string methodName, object value = null) => Invoke(methodName, new[] { value }, null);

        internal void Invoke(string methodName, object[] args, Type attribute)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                b.Call(methodName, args, attribute);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal readonly List<(IEnumerator routine, float resumeAt)> coroutines = new List<(IEnumerator, float)>();

        public void StartCoroutine(IEnumerator routine) => Resume(routine);

        internal void Call(string methodName, object[] args, Type attribute = null)
        {
            foreach (MethodInfo m in GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .Where(m => m.Name == methodName && (attribute == null || m.IsDefined(attribute))))
                m.Invoke(this, m.GetParameters().Length == 0 ? null : args);
        }

        internal void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
            if (worldPositionStays)
            {
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            // Unity also applies the parent's scale; this stub has no scale.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 eulerAngles => rotation.eulerAngles;

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

        public Transform GetChild(int index) => children[index];
        public int childCount => children.Count;
    }

    // The stand-in's own frame loop: the host steps it as the engine would.
    public static class Engine
    {
        public static void Reset()
        {
            GameObject.sceneObjects.Clear();
            Time.time = 0;
        }

        // One frame: Start once, then Update, for every enabled script of an active object, then the coroutines
        // whose wait is over.
        public static void Frame(float deltaTime = 0.02f)
        {
            Time.time += deltaTime;
            Time.deltaTime = deltaTime;
            var scripts = GameObject.sceneObjects.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in scripts.Where(b => b.enabled && !b.started))
            {
                b.started = true;
                b.Call("Start", null);
            }
            foreach (MonoBehaviour b in scripts.Where(b => b.enabled))
                b.Call("Update", null);
            foreach (MonoBehaviour b in scripts.Where(b => GameObject.sceneObjects.Contains(b.gameObject)))
                foreach (var c in b.coroutines.Where(c => c.resumeAt <= Time.time).ToList())
                {
                    b.coroutines.Remove(c);
                    b.Resume(c.routine);
                }
        }

        public static void Run(float seconds, float deltaTime = 0.1f)
        {
            for (int i = 0; i < MathF.Round(seconds / deltaTime); i++)
                Frame(deltaTime);
        }
    }
}
