// Stand-in for the Unity engine's player loop (not the engine's code): lifecycle calls, frames, coroutines, scenes,
// copies of objects and contacts. The host (stubs/Player or a test) drives it through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const string DONT_DESTROY_ON_LOAD = "DontDestroyOnLoad";

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> _methods = new Dictionary<(Type, string, int), MethodInfo>();
        private static List<MonoBehaviour> _pending;
        private static string _buildingScene;

        /// <summary>Builds a scene's objects by name; the host registers one for each scene the game loads.</summary>
        public static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        public static readonly List<string> loadedScenes = new List<string>();
        public static bool quitRequested;

        /// <summary>Every object of the loaded scenes, for the host.</summary>
        public static IEnumerable<GameObject> AllObjects { get { return objects.ToList(); } }

        /// <summary>Destroys everything and starts the clock again, as a new start of the program does.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToList())
            {
                if (go.transform.parent == null) Destroy(go);
            }
            loadedScenes.Clear();
            keysDown.Clear();
            Time.time = 0f;
            quitRequested = false;
            PlayerPrefs.Reload();
        }

        /// <summary>Runs one frame: Start of new behaviours, Update of every active one, then the coroutines.</summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (var b in behaviours.ToList().Where(b => b._live && !b._started))
            {
                b._started = true;
                Call(b, "Start");
            }
            foreach (var b in behaviours.ToList().Where(b => b._live && b._started))
            {
                // Only Start and Update are sent each frame here; Unity also sends FixedUpdate and
                // LateUpdate, which behaviours never get in this stub.
                Call(b, "Update");
            }
            foreach (var b in behaviours.ToList().Where(b => b._live))
            {
                foreach (var c in b.coroutines.ToList().Where(c => Time.time >= c.resumeAt - 0.0001f))
                {
                    Step(b, c);
                }
            }
            keysDown.Clear();
        }

        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
        }

        /// <summary>Reports that two objects touched: each one's behaviours get OnTriggerEnter2D with the other's collider.</summary>
        public static void ReportContact(GameObject a, GameObject b)
        {
            Trigger(a, b);
            Trigger(b, a);
        }

        private static void Trigger(GameObject target, GameObject other)
        {
            // An object with no collider is given a BoxCollider2D, so the contact reaches
            // behaviours even where Unity, which needs colliders on both objects, would report
            // nothing.
            var collider = other.GetComponent<Collider2D>() ?? other.AddComponent<BoxCollider2D>();
            foreach (var behaviour in target.components.OfType<MonoBehaviour>().Where(x => x._live).ToList())
            {
                Call(behaviour, "OnTriggerEnter2D", collider);
            }
        }

        internal static GameObject Root(GameObject go)
        {
            var t = go.transform;
            while (t.parent != null) t = t.parent;
            return t.gameObject;
        }

        internal static string SceneForNewObject()
        {
            return _buildingScene ?? loadedScenes.FirstOrDefault() ?? string.Empty;
        }

        internal static void Activate(MonoBehaviour b)
        {
            if (_pending != null)
            {
                if (!_pending.Contains(b)) _pending.Add(b);
                return;
            }
            if (b._destroyed || !b.gameObject.activeInHierarchy)
            {
                return;
            }
            if (!b._awoken)
            {
                b._awoken = true;
                Call(b, "Awake");
            }
            if (!b._live && b.isActiveAndEnabled && !b._destroyed)
            {
                b._live = true;
                Call(b, "OnEnable");
            }
        }

        internal static void Deactivate(MonoBehaviour b)
        {
            if (b._live)
            {
                b._live = false;
                b.coroutines.Clear();
                Call(b, "OnDisable");
            }
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            if (wasActive == go.activeInHierarchy)
            {
                return;
            }
            foreach (var b in go.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (go.activeInHierarchy) Activate(b); else Deactivate(b);
            }
        }

        /// <summary>
        /// Destruction happens at once, with OnDisable and OnDestroy called during this call, while
        /// Unity's Destroy waits until the end of the current frame.
        /// </summary>
        internal static void Destroy(Object o)
        {
            if (o == null)
            {
                return;
            }
            if (o is GameObject go)
            {
                foreach (var child in go.transform.children.ToList())
                {
                    Destroy(child.gameObject);
                }
                foreach (var c in go.components.ToList())
                {
                    Destroy(c);
                }
                go._destroyed = true;
                objects.Remove(go);
                go.transform._parent?.children.Remove(go.transform);
                return;
            }
            var component = (Component)o;
            if (component is MonoBehaviour b)
            {
                Deactivate(b);
                if (b._awoken) Call(b, "OnDestroy");
                behaviours.Remove(b);
            }
            component._destroyed = true;
            component.gameObject.components.Remove(component);
        }

        internal static void Step(MonoBehaviour b, Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                var top = c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    b.coroutines.Remove(c);
                    return;
                }
                if (!more)
                {
                    c.stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                // Any other yielded value, null or an AsyncOperation alike, resumes the coroutine
                // on the next step; Unity waits for an AsyncOperation to finish.
                c.resumeAt = Time.time + (top.Current is WaitForSeconds w ? w.seconds : 0.0001f);
                return;
            }
            b.coroutines.Remove(c);
        }

        /// <summary>Calls a message method by name on the most derived declaration, as the engine does.</summary>
        internal static void Call(MonoBehaviour b, string method, params object[] args)
        {
            var key = (b.GetType(), method, args.Length);
            if (!_methods.TryGetValue(key, out var m))
            {
                for (var t = b.GetType(); m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                }
                _methods[key] = m;
            }
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        /// <summary>
        /// The scene is built and the old ones unloaded within this call, while Unity completes
        /// LoadScene only on the next frame.
        /// </summary>
        internal static void LoadScene(string sceneName, SceneManagement.LoadSceneMode mode)
        {
            if (!sceneBuilders.TryGetValue(sceneName, out var build))
            {
                Debug.LogErrorFormat("Scene '{0}' couldn't be loaded because it has not been added to the build settings", sceneName);
                return;
            }
            if (mode == SceneManagement.LoadSceneMode.Single)
            {
                foreach (var loaded in loadedScenes.ToList()) UnloadScene(loaded);
            }
            Debug.LogFormat("[SceneManager] Loading scene {0}", sceneName);
            loadedScenes.Add(sceneName);
            var previousScene = _buildingScene;
            var previousPending = _pending;
            _buildingScene = sceneName;
            _pending = new List<MonoBehaviour>();
            List<MonoBehaviour> built;
            try
            {
                build();
            }
            finally
            {
                built = _pending;
                _buildingScene = previousScene;
                _pending = previousPending;
            }
            foreach (var b in built)
            {
                Activate(b);
            }
        }

        internal static void UnloadScene(string sceneName)
        {
            Debug.LogFormat("[SceneManager] Unloading scene {0}", sceneName);
            loadedScenes.Remove(sceneName);
            foreach (var go in objects.Where(x => x.transform.parent == null && x._scene == sceneName).ToList())
            {
                Destroy(go);
            }
        }

        /// <summary>Copies a GameObject tree (or a component's tree); fields that point into the tree point at the copy.</summary>
        internal static Object Clone(Object original)
        {
            var sourceRoot = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copyRoot = CopyTree(sourceRoot, null, map);
            var previousPending = _pending;
            _pending = new List<MonoBehaviour>();
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component source && !(source is Transform))
                {
                    var copy = (Component)pair.Value;
                    for (var t = source.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                    {
                        foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        {
                            // Only public fields are copied, of any type; Unity copies serialized
                            // fields, which include private ones marked SerializeField. Properties
                            // backed by private fields, such as SpriteRenderer.sprite or
                            // AudioSource.clip, keep their defaults on the copy here.
                            if (f.IsPublic)
                            {
                                f.SetValue(copy, Remap(f.GetValue(source), map));
                            }
                        }
                    }
                    if (copy is MonoBehaviour b)
                    {
                        behaviours.Add(b);
                        Activate(b);
                    }
                }
            }
            var created = _pending;
            _pending = previousPending;
            foreach (var b in created)
            {
                Activate(b);
            }
            return original is GameObject ? copyRoot : map[original];
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name);
            copy._active = source._active;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            if (parent != null)
            {
                copy.transform._parent = parent;
                parent.children.Add(copy.transform);
                copy._scene = null;
            }
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = copy;
                cc.name = copy.name;
                if (c is Behaviour behaviour && !behaviour.enabled)
                {
                    ((Behaviour)cc)._enabled = false;
                }
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in source.transform.children.ToList())
            {
                CopyTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out var mapped) ? mapped : o;
            }
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }
}
