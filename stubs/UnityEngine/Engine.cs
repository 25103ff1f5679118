// Stand-in for Unity's player loop, driven by the host (the example or a test): the scene's
// objects, frames, coroutines, destroys and scene loads. No physics and no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// The scene's objects, in the order they were made.
        /// </summary>
        public static readonly List<GameObject> objects = new List<GameObject>();

        /// <summary>
        /// The host's builder: makes a scene's objects when the game loads it.
        /// </summary>
        public static Action<string> sceneBuilder;

        /// <summary>
        /// Set by Application.Quit: the host stops.
        /// </summary>
        public static bool quit;

        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static AsyncOperation pendingLoad;
        static readonly List<GameObject> pendingDestroys = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frameCount;

        /// <summary>
        /// An object kept outside the scene: it runs nothing until Instantiate copies it in.
        /// </summary>
        public static GameObject Prefab(string name) => new GameObject(name, false);

        /// <summary>
        /// One frame of step seconds: new Starts, the host's input, FixedUpdate, Update, coroutines,
        /// LateUpdate, then the scene load and the destroys that are due.
        /// </summary>
        public static void Frame(float step, Action input = null)
        {
            frameCount++;
            Time.deltaTime = step * Time.timeScale;
            List<MonoBehaviour> behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started && Runs(b)))
            {
                b.started = true;
                Call(b, "Start");
            }
            input?.Invoke();
            RunAll(behaviours, "FixedUpdate");
            RunAll(behaviours, "Update");
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.stopped || (c.owner is object && c.owner.destroyed))
                {
                    coroutines.Remove(c);
                }
                else if (c.frame < frameCount && !(c.routine.Current is WaitForSeconds && (c.waitLeft -= Time.deltaTime) > 1e-4f))
                {
                    Step(c);
                }
            }
            RunAll(behaviours, "LateUpdate");
            if (pendingLoad is object && pendingLoad.allowSceneActivation)
            {
                Load(pendingLoad.scene);
            }
            pendingDestroys.ForEach(Remove);
            pendingDestroys.Clear();
        }

        /// <summary>
        /// Every object not kept by DontDestroyOnLoad goes, then the host builds the scene.
        /// </summary>
        public static void Load(string scene)
        {
            pendingLoad = null;
            objects.Where(o => !Root(o).kept).ToList().ForEach(Remove);
            Application.loadedLevelName = scene;
            Console.WriteLine("scene " + scene);
            sceneBuilder?.Invoke(scene);
        }

        /// <summary>
        /// Empties the scene, kept objects too, and sets prefs, time and input back, between tests.
        /// </summary>
        public static void Reset()
        {
            objects.ToList().ForEach(Remove);
            coroutines.Clear();
            pendingDestroys.Clear();
            pendingLoad = null;
            PlayerPrefs.DeleteAll();
            Input.held.Clear();
            Time.timeScale = 1;
            quit = false;
        }

        static bool Runs(MonoBehaviour b) => b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;

        static void RunAll(List<MonoBehaviour> behaviours, string method)
        {
            foreach (MonoBehaviour b in behaviours.Where(b => b.started && Runs(b)))
            {
                Call(b, method);
            }
        }

        static GameObject Root(GameObject o) => o.transform.parent is null ? o : Root(o.transform.parent.gameObject);

        /// <summary>
        /// Calls a method by name, private too, with these arguments; null when there is none. An
        /// exception is printed, as Unity's console would, and the frame goes on.
        /// </summary>
        internal static object Call(MonoBehaviour b, string name, params object[] args)
        {
            (Type, string) key = (b.GetType(), name + args.Length);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                methods[key] = method = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
            }
            try
            {
                return method?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
                return null;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, string name, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, name = name, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        /// <summary>
        /// Runs a coroutine to its next yield; a WaitForSeconds then counts down scaled time.
        /// </summary>
        static void Step(Coroutine c)
        {
            bool more = false;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
            }
            c.stopped |= !more;
            c.frame = frameCount;
            c.waitLeft = (c.routine.Current as WaitForSeconds)?.seconds ?? 0;
        }

        internal static void Destroy(GameObject obj, float t)
        {
            StartCoroutine(null, null, DestroyAfter(obj, t));
        }

        static IEnumerator DestroyAfter(GameObject obj, float t)
        {
            if (t > 0)
            {
                yield return new WaitForSeconds(t);
            }
            pendingDestroys.Add(obj);
        }

        static void Remove(GameObject o)
        {
            if (o is null || o.destroyed)
            {
                return;
            }
            o.destroyed = true;
            o.components.ForEach(c => c.destroyed = true);
            objects.Remove(o);
            o.transform.children.ToList().ForEach(child => Remove(child.gameObject));
            o.transform.SetParent(null);
        }

        internal static void Enter(GameObject o)
        {
            o.inScene = true;
            objects.Add(o);
            foreach (Transform child in o.transform.children)
            {
                Enter(child.gameObject);
            }
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>())
            {
                Call(b, "Awake");
            }
        }

        /// <summary>
        /// A copy of an object, its components (field values copied) and its children, outside the
        /// scene until Enter.
        /// </summary>
        internal static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name, false) { tag = original.tag, activeSelf = original.activeSelf };
            copy.components.Clear();
            foreach (Component c in original.components)
            {
                Component clone = (Component)c.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                if (clone is Transform t)
                {
                    copy.transform = t;
                    t.children = new List<Transform>();
                    t.parent = null;
                }
                if (clone is MonoBehaviour b)
                {
                    b.started = false;
                }
            }
            copy.transform.SetParent(parent);
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform);
            }
            return copy;
        }
    }
}
