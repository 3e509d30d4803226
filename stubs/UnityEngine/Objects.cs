// Stand-in for the Unity engine's object model: objects, components, the hierarchy and the
// copies Instantiate makes. Not the engine; just enough of it to run the game's scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        /// <summary>
        /// False for null and for destroyed objects, as in <c>if (pausePanel)</c>.
        /// </summary>
        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.destroying.Add(obj);
        }

        /// <summary>
        /// Copies the object, its components' public fields and its children. References to
        /// anything inside the copied hierarchy point at the copies.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var components = new List<Component>();
            GameObject copy = Clone(original, null, map, components);
            foreach (Component component in components)
            {
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    field.SetValue(map[component], Remap(field.GetValue(component), map));
                }
            }
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Wake(copy);
            return copy;
        }

        static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> map, List<Component> components)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.local = original.transform.local;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.Attach(parent);
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component component in original.components)
            {
                if (component is Transform)
                    continue;
                var twin = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.Add(twin);
                map[component] = twin;
                components.Add(component);
            }
            foreach (Transform child in original.transform.children)
            {
                Clone(child.gameObject, copy.transform, map, components);
            }
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj && map.TryGetValue(obj, out Object twin))
                return twin;
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }

        /// <summary>
        /// The components of type T on the active objects of the running scene.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            var found = new List<T>();
            foreach (GameObject obj in Engine.objects)
            {
                if (obj.inScene && obj.activeInHierarchy)
                    found.AddRange(obj.components.FindAll(c => c is T).ConvertAll(c => (T)c));
            }
            return found.ToArray();
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        bool active = true;
        internal bool asset;
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;

        internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Prefabs are assets: they and their children stay out of the running scene.
        /// </summary>
        internal bool inScene => !destroyed && (transform.parent == null ? !asset : transform.parent.gameObject.inScene);

        public void SetActive(bool value)
        {
            active = value;
        }

        internal void Add(Component component)
        {
            component.owner = this;
            components.Add(component);
        }

        /// <summary>
        /// As the serializer does, public string fields start as "". Awake runs at once on an
        /// active object of the running scene.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.FieldType == typeof(string) && field.GetValue(component) == null)
                    field.SetValue(component, string.Empty);
            }
            Add(component);
            Engine.Wake(this);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                    return found;
            }
            return default(T);
        }

        /// <summary>
        /// Looks at this object first, then its active children, depth first.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found != null)
                    break;
                if (child.gameObject.activeSelf)
                    found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        /// <summary>
        /// Calls the named method on each script of this object that has it.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components.ToArray())
            {
                if (component is MonoBehaviour script)
                    Engine.Call(script, methodName, value);
            }
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.Find(o => o.name == name && o.inScene && o.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.Find(o => o.tag == tag && o.inScene && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => owner;

        public Transform transform => owner.transform;

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return owner.GetComponentInChildren<T>();
        }

        public bool CompareTag(string tag)
        {
            return owner.tag == tag;
        }
    }

    /// <summary>
    /// Position is the parent's position plus the local offset: no rotation or scale. Rotation is
    /// only carried.
    /// </summary>
    public class Transform : Component
    {
        internal Vector3 local;
        Transform up;
        internal readonly List<Transform> children = new List<Transform>();
        public Quaternion rotation;

        public Vector3 position
        {
            get { return up == null ? local : up.position + local; }
            set { local = up == null ? value : value - up.position; }
        }

        /// <summary>
        /// Keeps the world position, as the engine does.
        /// </summary>
        public Transform parent
        {
            get { return up; }
            set
            {
                Vector3 world = position;
                Attach(value);
                position = world;
            }
        }

        internal void Attach(Transform value)
        {
            up?.children.Remove(this);
            up = value;
            up?.children.Add(this);
        }

        public void Translate(float x, float y, float z)
        {
            local = local + new Vector3(x, y, z);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, -1f);
        }

        /// <summary>
        /// On game time. A negative rate calls once.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Engine.time + time, rate = repeatRate });
        }

        /// <summary>
        /// Runs the routine to its first yield now; the frame loop resumes it.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var running = new Engine.Routine { owner = this, body = routine };
            if (running.Step())
                Engine.routines.Add(running);
        }

        /// <summary>
        /// Stops only that enumerator, if it runs.
        /// </summary>
        public void StopCoroutine(IEnumerator routine)
        {
            Engine.routines.RemoveAll(r => r.body == routine);
        }
    }
}
