// Stand-in for the Unity engine: objects, components and the scene with its player loop, as far as the
// game's scripts and their host (the example, the tests) use them. No physics, rendering, audio or animation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>A new root object at the given pose, copying each component's fields and each child.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = Copy(original);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        static GameObject Copy(GameObject original)
        {
            var clone = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            clone.transform.localPosition = original.transform.localPosition;
            clone.transform.rotation = original.transform.rotation;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                // Shallow copy: reference fields, lists included, still point at the original's
                // objects, unlike Unity, which copies serialized fields and remaps references into
                // the clone's own hierarchy.
                var copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                if (copy is MonoBehaviour script) script.started = false;
                clone.components.Add(copy);
            }
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject).transform.SetParent(clone.transform, false);
            return clone;
        }

        /// <summary>Takes a GameObject and its children out of the scene.</summary>
        public static void Destroy(Object obj)
        {
            // Removes the object at once and ignores any argument that is not a GameObject, unlike
            // Unity, which also destroys components and defers destruction to the end of the
            // frame.
            if (obj is GameObject gameObject)
            {
                PlayerLoop.objects.Remove(gameObject);
                gameObject.transform.children.ForEach(child => Destroy(child.gameObject));
            }
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && PlayerLoop.objects.Contains(this)
            && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() =>
            GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        /// <summary>
        /// Any tag string is accepted and gives an empty array when nothing matches, unlike Unity,
        /// which throws for a tag not defined in its settings.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            PlayerLoop.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();

        /// <summary>Calls the named one-argument method on each script of an active object, as physics messages do.</summary>
        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy) return;
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
                script.GetType().GetMethod(methodName, PlayerLoop.Any)?.Invoke(script, new[] { value });
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    /// <summary>Positions follow the parent by translation only; rotations are each object's own.</summary>
    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        internal Transform parent;
        internal Vector3 localPosition;
        public Quaternion rotation = Quaternion.Euler(0, 0, 0);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) position = world;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            var coroutine = new PlayerLoop.Coroutine { owner = this, routine = routine };
            if (coroutine.Step()) PlayerLoop.coroutines.Add(coroutine);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>What Unity's scene and player loop do: holds the scene's objects and runs frames.</summary>
    public static class PlayerLoop
    {
        internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static float time;

        internal class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public float resumeAt;

            public bool Step()
            {
                if (!routine.MoveNext()) return false;
                resumeAt = time + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
                return true;
            }
        }

        /// <summary>Empties the scene, as loading a new one would.</summary>
        public static void Clear()
        {
            objects.Clear();
            coroutines.Clear();
            time = 0;
        }

        /// <summary>One frame in Unity's order: Start, FixedUpdate, Update, coroutines, LateUpdate.</summary>
        public static void RunFrame(float deltaTime)
        {
            time += deltaTime;
            Time.deltaTime = deltaTime;
            var scripts = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour script in scripts.Where(s => Runs(s) && !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            // FixedUpdate runs exactly once per frame here, unlike Unity, which runs it on a fixed
            // timestep, zero or several times per frame.
            Run(scripts, "FixedUpdate");
            Run(scripts, "Update");
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (!objects.Contains(coroutine.owner.gameObject)) coroutines.Remove(coroutine);
                else if (Runs(coroutine.owner) && coroutine.resumeAt <= time && !coroutine.Step()) coroutines.Remove(coroutine);
            }
            Run(scripts, "LateUpdate");
        }

        static bool Runs(MonoBehaviour script) => script.enabled && script.gameObject.activeInHierarchy;

        static void Run(List<MonoBehaviour> scripts, string method)
        {
            foreach (MonoBehaviour script in scripts.Where(s => s.started))
                if (Runs(script)) Call(script, method);
        }

        static void Call(MonoBehaviour script, string method) =>
            script.GetType().GetMethod(method, Any, Type.EmptyTypes)?.Invoke(script, null);
    }
}
