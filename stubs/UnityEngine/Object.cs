// Stands in for the Unity engine: its object model, and in Engine the host's part of it (frames and
// scene changes). Physics, rendering, sound output and input are not simulated.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed, kept;

        /// <summary>A destroyed object compares equal to null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b) =>
            ReferenceEquals(a, b) || (a is null ? b.destroyed : b is null && a.destroyed);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Clones the object with all its components and their field values.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.components.Clear();
            foreach (var component in original.components) copy.Attach(component.Clone());
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.SetActive(original.activeSelf);
            return copy;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.doomed.Add(obj);

        public static void DontDestroyOnLoad(Object target) => target.kept = true;

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Engine.scene.Add(this);
            Attach(new Transform());
            foreach (var type in components) Attach((Component)Activator.CreateInstance(type));
            Wake();
        }

        public Transform transform => GetComponent<Transform>();
        public bool activeSelf => active;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            active = value;
            Wake();
        }

        /// <summary>Calls the method, private or public, on each script of this object.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var script in components.OfType<MonoBehaviour>().ToList()) script.Call(methodName, value);
        }

        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.scene.FirstOrDefault(g => g.active && g.tag == tag);

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        void Wake()
        {
            if (!active) return;
            foreach (var script in components.OfType<MonoBehaviour>().Where(s => !s.awake).ToList())
            {
                script.awake = true;
                script.Call("Awake");
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class MonoBehaviour : Component
    {
        internal bool awake, started;

        internal override Component Clone()
        {
            var copy = (MonoBehaviour)base.Clone();
            copy.awake = copy.started = false;
            return copy;
        }

        internal void Call(string methodName, object argument = null)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            var arguments = method?.GetParameters().Length == 1 ? new[] { argument } : null;
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;

        public void Translate(float x, float y, float z) =>
            position = new Vector3(position.x + x, position.y + y, position.z + z);
    }

    /// <summary>The host's part: runs frames and scene changes, as the Unity player does.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();

        /// <summary>Start on each active script before its first Update, Update on each, then the frame's destroys.</summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            var scripts = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (var script in scripts.Where(s => !s.started))
            {
                script.started = true;
                script.Call("Start");
            }
            foreach (var script in scripts.Where(s => s.gameObject.activeSelf)) script.Call("Update");
            foreach (var obj in doomed) Remove(obj);
            doomed.Clear();
        }

        /// <summary>Destroys every object not kept by DontDestroyOnLoad.</summary>
        public static void LoadScene()
        {
            foreach (var obj in scene.Where(g => !g.kept).ToList()) Remove(obj);
        }

        /// <summary>Takes the object out of the scene, as a prefab asset to instantiate.</summary>
        public static GameObject Prefab(GameObject obj)
        {
            scene.Remove(obj);
            return obj;
        }

        static void Remove(Object obj)
        {
            obj.destroyed = true;
            if (!(obj is GameObject gameObject)) return;
            scene.Remove(gameObject);
            gameObject.components.ForEach(c => c.destroyed = true);
        }
    }
}
