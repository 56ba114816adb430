// Plain stand-in for the engine, not the engine: objects, components and transforms.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        internal virtual bool Gone => destroyed;

        /// <summary>An object destroyed at the end of a frame is false and equals null from then on.</summary>
        public static implicit operator bool(Object o) => !(o is null) && !o.Gone;
        public static bool operator ==(Object a, Object b) => a ? (b && ReferenceEquals(a, b)) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>Takes effect at the end of the frame, with the object's children.</summary>
        public static void Destroy(GameObject obj) => EngineLoop.toDestroy.Add(obj);

        /// <summary>The object (a component's object) survives scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).persistent = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
            => EngineLoop.objects.SelectMany(g => g.components).OfType<T>().ToArray();

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool Gone => gameObject.destroyed;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool persistent;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            EngineLoop.objects.Add(this);
        }

        /// <summary>Adds a component; its Awake runs at once.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            EngineLoop.Send(component, "Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Calls the named method on every component of this object.</summary>
        public void SendMessage(string methodName)
        {
            foreach (Component component in components.ToArray())
            {
                EngineLoop.Send(component, methodName);
            }
        }

        public static GameObject Find(string name) => EngineLoop.objects.FirstOrDefault(g => g.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) => EngineLoop.objects.Where(g => g.tag == tag).ToArray();
    }

    /// <summary>A child's position follows its parent's position; rotation and scale are the object's own.</summary>
    public class Transform : Component, IEnumerable
    {
        private Transform _parent;
        private readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get => _parent ? _parent.position + localPosition : localPosition;
            set => localPosition = _parent ? value - _parent.position : value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;

        public Transform parent
        {
            get => _parent;
            set
            {
                Vector3 world = position;
                _parent?.children.Remove(this);
                _parent = value;
                _parent?.children.Add(this);
                position = world;
            }
        }

        /// <summary>Moves in the object's own space.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;

        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }
}
