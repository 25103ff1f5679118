// Stand-in for Unity's UnityEngine: objects, game objects, components and behaviours, with only
// the members that the game's scripts call. Engine.cs runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>
        /// As in Unity, a destroyed object counts as null.
        /// </summary>
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => (IsNull(a) && IsNull(b)) || ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();
        static bool IsNull(Object o) => o is null || o.destroyed;

        internal Object Clone() => (Object)MemberwiseClone();

        /// <summary>
        /// Unity also accepts a component and returns the matching component of the clone; here the
        /// original is handled as a GameObject and the copy is cast back to T, so for a component
        /// type the result is null.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = Engine.Copy(original as GameObject, null);
            copy.name += "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Enter(copy);
            return copy as T;
        }

        /// <summary>
        /// Only a GameObject reaches the engine: a component argument is passed on as null, where
        /// Unity would remove just that component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Engine.Destroy(obj as GameObject, t);

        /// <summary>
        /// Throws InvalidCastException for a component, which Unity accepts and applies to its
        /// GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene, kept;
        public string tag = "Untagged";

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            AddComponent<Transform>();
            if (inScene)
            {
                Engine.Enter(this);
            }
        }

        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform { get; internal set; }

        /// <summary>
        /// Compares the whole name only, where Unity's Find also takes a path with slashes;
        /// FindWithTag gives null for any unknown tag, where Unity throws on a tag that is not
        /// defined.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.Find(o => o.activeInHierarchy && o.name == name);
        public static GameObject FindWithTag(string tag) => Engine.objects.Find(o => o.activeInHierarchy && o.tag == tag);

        /// <summary>
        /// Deactivating stops the coroutines of every behaviour that it turns off, children's too.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.coroutines.FindAll(c => c.owner is object && !c.owner.gameObject.activeInHierarchy).ForEach(c => c.stopped = true);
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() where T : Component => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>
        /// Depth first, this object included, active objects only (Unity's default).
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> found)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            found.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children)
            {
                child.gameObject.Collect(found);
            }
        }

        /// <summary>
        /// Awake runs at once for an object in the scene. A Transform type (RectTransform) replaces
        /// the object's transform.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            if (component is Transform t)
            {
                components.Remove(transform);
                components.Insert(0, t);
                transform = t;
            }
            else
            {
                components.Add(component);
            }
            if (inScene && component is MonoBehaviour behaviour)
            {
                Engine.Call(behaviour, "Awake");
            }
            return component;
        }

        /// <summary>
        /// Calls the method of that name, private too, on every behaviour of this object.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Call(behaviour, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() where T : Component => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(string methodName) => Engine.StartCoroutine(this, methodName, (IEnumerator)Engine.Call(this, methodName));
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, null, routine);

        /// <summary>
        /// Stops every coroutine started under that name, the calling one included.
        /// </summary>
        public void StopCoroutine(string methodName) => Engine.coroutines.FindAll(c => c.owner == this && c.name == methodName).ForEach(c => c.stopped = true);

        public static void print(object message) => Console.WriteLine(message);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator routine;
        internal float waitLeft;
        internal int frame;
        internal bool stopped;
    }
}
