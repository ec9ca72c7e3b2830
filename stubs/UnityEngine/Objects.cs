// Stands in for the Unity engine, which can't run here: scene objects, components and behaviours.
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>Copies a GameObject with its children; the prefabs here carry no scripts.</summary>
        public static GameObject Instantiate(GameObject original) => Copy(original, original.name + "(Clone)", null);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            GameObject copy = Copy(original, original.name + "(Clone)", parent);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// Only the name, active state, local pose and children are copied. Unlike Unity's
        /// Instantiate, no component but the new Transform reaches the copy.
        /// </summary>
        static GameObject Copy(GameObject original, string name, Transform parent)
        {
            var copy = new GameObject(name);
            copy.SetActive(original.activeSelf);
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, child.name, copy.transform);
            return copy;
        }

        /// <summary>Takes the object and its children out of the scene.</summary>
        public static void Destroy(GameObject obj)
        {
            // Removal happens at once here. Unity destroys the object only after the current
            // frame's Update.
            obj.transform.parent?.children.Remove(obj.transform);
            Remove(obj);
        }

        /// <summary>Only textures come here, and their pixels are managed, so the collector frees them.</summary>
        public static void DestroyImmediate(Object obj)
        {
        }

        static void Remove(GameObject obj)
        {
            obj.destroyed = true;
            EngineLoop.all.Remove(obj);
            foreach (Transform child in obj.transform.children)
                Remove(child.gameObject);
        }

        /// <summary>
        /// Inactive objects are searched too here, while Unity's FindObjectOfType skips them by
        /// default.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object =>
            EngineLoop.all.SelectMany(o => o.components).OfType<T>().FirstOrDefault();

        public static T FindAnyObjectByType<T>() where T : Object => FindObjectOfType<T>();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            EngineLoop.all.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes here; Unity would also call OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        /// <summary>Awake runs at once; Start runs before the component's first Update.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            // Awake is called here even when the object is inactive, while Unity waits until the
            // object becomes active.
            var component = new T { gameObject = this };
            components.Add(component);
            (component as MonoBehaviour)?.Call("Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        /// <summary>An active object of that name, or null.</summary>
        public static GameObject Find(string name) => EngineLoop.all.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Calls the method, private ones too, after that many seconds of game time.</summary>
        public void Invoke(string methodName, float time) => EngineLoop.Schedule(time, gameObject, () => Call(methodName));

        internal void Call(string method) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
    }

    /// <summary>Keeps its pose relative to the parent, so moving a transform moves its children.</summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 up => rotation * Vector3.up;

        /// <summary>Setting the parent keeps the world pose.</summary>
        public Transform parent { get => parentTransform; set => SetParent(value, true); }

        public void SetParent(Transform value, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
    }
}
