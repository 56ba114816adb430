// Plain stand-in for the engine, not the engine: the frame loop that loads scenes and calls the scripts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public const float step = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> toDestroy = new List<GameObject>();
        internal static int activeIndex;
        internal static int? pendingLoad;
        private static Action<int> buildScene;
        private static Dictionary<(GameObject, GameObject), (Collider, Collider)> touching = new Dictionary<(GameObject, GameObject), (Collider, Collider)>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Clears everything, persistent objects too, and loads the scene of index with build.</summary>
        public static void Start(int index, Action<int> build)
        {
            toDestroy.AddRange(objects);
            Flush();
            buildScene = build;
            Time.timeScale = 1;
            Application.quitCalled = false;
            Input.Hold(new KeyCode[0]);
            Load(index);
        }

        /// <summary>One frame of step seconds with keys held; physics and FixedUpdate only while time runs.</summary>
        public static void Frame(IEnumerable<KeyCode> keys)
        {
            if (pendingLoad is int index) Load(index);
            Input.Hold(keys);
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>().Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            if (Time.timeScale > 0)
            {
                SendAll("FixedUpdate");
                Collider[] colliders = Object.FindObjectsOfType<Collider>();
                Collider[] solids = colliders.Where(c => !c.isTrigger).ToArray();
                foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
                {
                    // There is exactly one physics step per frame, of step times timeScale
                    // seconds. Unity instead steps by a fixed interval, as many times as scaled
                    // time has built up, so a lower timeScale there means fewer steps, not shorter
                    // ones.
                    body.Step(step * Time.timeScale, solids);
                }
                Triggers(colliders);
            }
            SendAll("Update");
            Flush();
        }

        private static void Load(int index)
        {
            pendingLoad = null;
            toDestroy.AddRange(objects.Where(g => !g.persistent));
            Flush();
            activeIndex = index;
            buildScene(index);
        }

        /// <summary>Enter, Stay and Exit for each pair of objects that overlap where one collider is a trigger.</summary>
        private static void Triggers(Collider[] colliders)
        {
            var now = new Dictionary<(GameObject, GameObject), (Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    var key = (a.gameObject, b.gameObject);
                    // Any overlap with a trigger counts here. Unity reports trigger contacts only
                    // when at least one of the two objects has a Rigidbody, so coins, ammo and
                    // zones report touching each other here where Unity would not.
                    if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && !now.ContainsKey(key) && a.Overlaps(b))
                    {
                        now[key] = (a, b);
                    }
                }
            }
            foreach (var pair in now)
            {
                Notify(touching.ContainsKey(pair.Key) ? "OnTriggerStay" : "OnTriggerEnter", pair.Value);
            }
            foreach (var pair in touching.Where(p => !now.ContainsKey(p.Key)))
            {
                Notify("OnTriggerExit", pair.Value);
            }
            touching = now;
        }

        private static void Notify(string message, (Collider a, Collider b) pair)
        {
            foreach (Component c in pair.a.gameObject.components.ToArray()) Send(c, message, pair.b);
            foreach (Component c in pair.b.gameObject.components.ToArray()) Send(c, message, pair.a);
        }

        private static void SendAll(string message)
        {
            foreach (Component component in objects.SelectMany(g => g.components).ToArray())
            {
                Send(component, message);
            }
        }

        /// <summary>Calls the component's method of that name, if it has one, unless its object is being destroyed; an exception is logged.</summary>
        internal static void Send(Component component, string message, params object[] args)
        {
            Type type = component.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
            {
                method = methods[(type, message)] = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            if (method == null || !component || toDestroy.Contains(component.gameObject)) return;
            try
            {
                method.Invoke(component, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }

        private static void Flush()
        {
            for (int i = 0; i < toDestroy.Count; i++)
            {
                foreach (Transform child in toDestroy[i].transform) toDestroy.Add(child.gameObject);
                toDestroy[i].destroyed = true;
                objects.Remove(toDestroy[i]);
            }
            toDestroy.Clear();
        }
    }
}
