// A plain stand-in of the Unity engine's API, not the engine: objects, components, messages,
// Instantiate, coroutines, scenes and frames, with only the members the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        [NonSerialized] internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static T Instantiate<T>(T original) where T : Object { return Engine.Instantiate(original); }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.objects)
                if (go.activeInHierarchy && go.GetComponent<T>() != null)
                    return go.GetComponent<T>();
            return null;
        }

        /// <summary>
        /// Unity only marks the object here and destroys it at the end of the frame. This stub
        /// destroys the object and its children at once, running OnDisable and OnDestroy before it
        /// returns. It also accepts only GameObjects.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            Engine.Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // For an object that is not a root, Unity ignores this call and logs a warning. This
            // stub marks the root of the target's hierarchy instead.
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.dontDestroy = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, dontDestroy, asset;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name = "New Game Object", params Type[] types)
        {
            this.name = name;
            // Every object made this way gets a RectTransform here, where Unity would give it a
            // plain Transform.
            transform = new RectTransform();
            transform.go = this;
            components.Add(transform);
            Engine.objects.Add(this);
            foreach (Type t in types)
                AddComponent(t);
        }

        public static GameObject Find(string name)
        {
            // Only the object's own name is matched. Unity also accepts a path with slashes, which
            // never matches here.
            foreach (GameObject go in Engine.objects)
                if (go.activeInHierarchy && go.name == name)
                    return go;
            return null;
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && !asset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (activeInHierarchy && !Engine.building)
                Engine.Enable(c);
            return c;
        }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy && !Engine.building)
                Engine.Propagate(this, value, true);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T)
                    return (T)(object)c;
            return default(T);
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(this, found, includeInactive);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy)
                return;
            foreach (Component c in go.components)
                if (c is T)
                    found.Add((T)(object)c);
            foreach (Transform child in go.transform.children)
                Collect(child.gameObject, found, includeInactive);
        }

        public void SendMessage(string methodName, object value = null)
        {
            // Unity reports an error when no script has the method and sends nothing to inactive
            // objects. This stub skips a missing method without a word and calls scripts whether
            // or not the object is active.
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour)
                    Engine.Call((MonoBehaviour)c, methodName, value == null ? new object[0] : new[] { value });
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public override string name { get { return go.name; } set { go.name = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName, object value = null) { go.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                    return;
                _enabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null && mb.awoken && go.activeInHierarchy)
                    Engine.Call(mb, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, due = Time.now + time });
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Unity refuses to start a coroutine on an inactive object and logs an error. Here the
            // coroutine is still added, and its first Step marks it done without running it.
            Coroutine c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            Engine.Step(c);
            return c;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal int frame;
        internal double since;
        internal bool done;
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform _parent;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return _parent; } set { SetParent(value); } }
        public Transform root { get { return _parent == null ? this : _parent.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Transform FindChild(string n)
        {
            foreach (Transform t in children)
                if (t.name == n)
                    return t;
            return null;
        }

        // Local values are kept as they are when the parent changes.
        public void SetParent(Transform p)
        {
            // Unity's parent setter and SetParent keep the world position by default, so in Unity
            // a reparented object does not jump as it can here.
            if (_parent != null)
                _parent.children.Remove(this);
            _parent = p;
            if (p != null)
                p.children.Add(this);
        }

        internal Vector3 lossyScale
        {
            get
            {
                if (_parent == null)
                    return localScale;
                Vector3 s = _parent.lossyScale;
                return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
            }
        }

        /// <summary>
        /// Rotation is not modelled: the world position is the parent's position plus the local
        /// position scaled by the parent's lossyScale. Unity also applies the rotations.
        /// </summary>
        public Vector3 position
        {
            get
            {
                if (_parent == null)
                    return localPosition;
                Vector3 s = _parent.lossyScale;
                return _parent.position + new Vector3(s.x * localPosition.x, s.y * localPosition.y, s.z * localPosition.z);
            }
            set
            {
                if (_parent == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 s = _parent.lossyScale, d = value - _parent.position;
                localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
            }
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        /// <summary>
        /// In Unity the rect depends on the anchors and the pivot. This one always has a centred
        /// pivot and takes sizeDelta as the full size.
        /// </summary>
        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
    }

    // The engine's loop: message dispatch, invokes, coroutines, scene loading and copies.
    internal static class Engine
    {
        internal class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<KeyValuePair<string, AsyncOperation>> loads = new List<KeyValuePair<string, AsyncOperation>>();
        internal static bool building;
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        static MethodInfo Find(Type type, string name, int args)
        {
            string key = type.FullName + "." + name + "/" + args;
            MethodInfo m;
            if (methods.TryGetValue(key, out m))
                return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length == args)
                        m = mi;
            methods[key] = m;
            return m;
        }

        internal static void Call(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = Find(b.GetType(), name, args.Length);
            if (m == null || b.destroyed)
                return;
            object result;
            try
            {
                result = m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            IEnumerator routine = result as IEnumerator;
            if (routine != null)
                b.StartCoroutine(routine);
        }

        // Awake on first activation, then OnEnable.
        internal static void Enable(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.destroyed)
                return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && mb.gameObject.activeInHierarchy)
                Call(mb, "OnEnable");
        }

        internal static void Propagate(GameObject go, bool on, bool root)
        {
            if (!root && !go.active)
                return;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (on)
                    Enable(c);
                else if (mb != null && mb.awoken && mb.enabled)
                    Call(mb, "OnDisable");
            }
            foreach (Transform child in go.transform.children.ToArray())
                Propagate(child.gameObject, on, false);
        }

        internal static void Destroy(GameObject go)
        {
            if (go.destroyed)
                return;
            foreach (Transform child in go.transform.children.ToArray())
                Destroy(child.gameObject);
            bool wasActive = go.activeInHierarchy;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.awoken)
                {
                    if (wasActive && mb.enabled)
                        Call(mb, "OnDisable");
                    Call(mb, "OnDestroy");
                }
                c.destroyed = true;
            }
            go.destroyed = true;
            if (go.transform._parent != null)
                go.transform._parent.children.Remove(go.transform);
            objects.Remove(go);
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.awoken && mb.enabled && !mb.destroyed && go.activeInHierarchy)
                        yield return mb;
                }
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour mb in Live())
                Call(mb, message);
        }

        internal static void Frame()
        {
            Time.frameCount++;
            // The step is fixed, not the measured frame time as in Unity: 1/targetFrameRate, or
            // 1/20 = 0.05 s when no rate is set.
            Time.deltaTime = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 20);
            Time.now += Time.deltaTime;
            Input.BeginFrame();
            foreach (MonoBehaviour mb in Live())
                if (!mb.started)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            // Unity runs FixedUpdate on its own fixed timestep, zero or more times a frame. This
            // stub calls it exactly once per frame, before Update.
            Send("FixedUpdate");
            Send("Update");
            foreach (Pending p in invokes.ToArray())
                if (p.due <= Time.now + 1e-6)
                {
                    invokes.Remove(p);
                    if (!p.owner.destroyed && p.owner.gameObject.activeInHierarchy)
                        Call(p.owner, p.method);
                }
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && Ready(c))
                    Step(c);
            Send("LateUpdate");
            coroutines.RemoveAll(c => c.done);
            invokes.RemoveAll(p => p.owner.destroyed);
            while (loads.Count > 0)
            {
                KeyValuePair<string, AsyncOperation> load = loads[0];
                loads.RemoveAt(0);
                SceneManager.LoadScene(load.Key);
                load.Value.isDone = true;
            }
        }

        static bool Ready(Coroutine c)
        {
            object w = c.wait;
            if (w is WaitForSeconds)
                return Time.now >= c.since + ((WaitForSeconds)w).seconds - 1e-6;
            if (w is AsyncOperation)
                return ((AsyncOperation)w).isDone;
            if (w is WWW)
                return ((WWW)w).isDone;
            if (w is Coroutine)
                return ((Coroutine)w).done;
            return Time.frameCount > c.frame;
        }

        // Runs the routine to its next yield; a coroutine stops with its object.
        internal static void Step(Coroutine c)
        {
            if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy || !c.routine.MoveNext())
            {
                c.done = true;
                return;
            }
            c.wait = c.routine.Current;
            c.frame = Time.frameCount;
            c.since = Time.now;
            IEnumerator nested = c.wait as IEnumerator;
            if (nested != null)
                c.wait = c.owner.StartCoroutine(nested);
        }

        internal static void LoadScene(int index, Action build)
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.dontDestroy)
                    Destroy(go);
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour && !((MonoBehaviour)c).awoken)
                            Enable(c);
            foreach (MonoBehaviour mb in Live())
                Call(mb, "OnLevelWasLoaded", index);
        }

        internal static void Quit()
        {
            Send("OnApplicationQuit");
        }

        internal static void MakeAsset(GameObject go)
        {
            go.asset = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children)
                MakeAsset(child.gameObject);
        }

        internal static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component)
                    CopyFields(pair.Key, pair.Value, map);
            if (copy.activeInHierarchy && !building)
                Propagate(copy, true, true);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.tag = source.tag;
            go.active = source.active;
            go.transform.SetParent(parent);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
                if (!(c is Transform))
                {
                    Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.go = go;
                    go.components.Add(copy);
                    map[c] = copy;
                }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        // Scripts get their public and serialized fields; engine types are copied whole.
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Engine).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute)) && (engine || f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        f.SetValue(to, Map(f.GetValue(from), map));
            }
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (!ReferenceEquals(o, null))
                return map.ContainsKey(o) ? map[o] : o;
            Events.UnityEventBase unityEvent = value as Events.UnityEventBase;
            if (unityEvent != null)
            {
                Events.UnityEventBase copy = (Events.UnityEventBase)Activator.CreateInstance(value.GetType(), true);
                // Unity's Instantiate copies only persistent listeners, so listeners added by
                // AddListener at run time do not reach the copy as they do here.
                foreach (Delegate call in unityEvent.listeners)
                    copy.listeners.Add(call.Target is Object target && map.ContainsKey(target) ? Delegate.CreateDelegate(call.GetType(), map[target], call.Method) : call);
                return copy;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    result.SetValue(Map(array.GetValue(i), map), i);
                return result;
            }
            if (value is IList && value.GetType().IsGenericType)
            {
                IList list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value)
                    list.Add(Map(item, map));
                return list;
            }
            if (value != null && value.GetType().IsClass && value.GetType().Assembly != typeof(object).Assembly && value.GetType().IsDefined(typeof(SerializableAttribute), false) && !(value is string) && !(value is Delegate))
            {
                object copy = Activator.CreateInstance(value.GetType(), true);
                CopyFields(value, copy, map);
                return copy;
            }
            // Anything else, plain C# delegates and dictionaries included, is shared by reference
            // with the copy. Unity does not serialize those fields, so a Unity clone keeps only
            // what its own initializers set.
            return value;
        }
    }

    // Members for the host only: it runs frames, gives input and plays the part of the device.
    public static class Host
    {
        public static void RunFrame() { Engine.Frame(); }

        public static void RunSeconds(float seconds)
        {
            double end = Time.now + seconds;
            while (Time.now < end - 1e-6)
                Engine.Frame();
        }

        // Takes a built object out of the scene as a prefab: it only serves Instantiate.
        public static GameObject Prefab(GameObject go)
        {
            Engine.MakeAsset(go);
            return go;
        }

        public static void SetMousePosition(Vector2 position) { Input.mousePosition = position; }
        public static void PressMouse() { Input.next.mouseDown = true; }
        public static void ReleaseMouse() { Input.next.mouseUp = true; }
        public static void PressKey(KeyCode key) { Input.next.keysDown.Add(key); }
        public static void ReleaseKey(KeyCode key) { Input.next.keysUp.Add(key); }
        public static void SetTouches(params Touch[] touches) { Input.next.touches = touches; }
        public static void SetInternetReachability(NetworkReachability value) { Application.reachability = value; }

        // A tap at a screen point: pressed in one frame, released in the next.
        public static void Click(Vector2 screenPoint)
        {
            SetMousePosition(screenPoint);
            PressMouse();
            RunFrame();
            ReleaseMouse();
            RunFrame();
        }

        // What the UI's event system does when an active, interactable button is tapped.
        public static void Click(UI.Button button)
        {
            if (button.gameObject.activeInHierarchy && button.enabled && button.interactable)
                button.onClick.Invoke();
        }

        public static void Quit() { Engine.Quit(); }

        // Ends every object, the persistent ones too, with what was pending: a fresh start.
        public static void DestroyAll()
        {
            foreach (GameObject go in Engine.objects.ToArray())
                if (go.transform.parent == null)
                    Engine.Destroy(go);
            Engine.invokes.Clear();
            Engine.coroutines.Clear();
            Engine.loads.Clear();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, KeyValuePair<int, Action>> scenes = new Dictionary<string, KeyValuePair<int, Action>>();
        static Scene active;

        // For the host: a scene's name, build index and the method that builds its objects.
        public static void RegisterScene(string name, int buildIndex, Action build)
        {
            scenes[name] = new KeyValuePair<int, Action>(buildIndex, build);
        }

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(string name)
        {
            // Unity finishes a LoadScene in the next frame. This stub tears down the old scene and
            // builds the new one before returning, and an unregistered name throws
            // KeyNotFoundException.
            KeyValuePair<int, Action> scene = scenes[name];
            active = new Scene { name = name, buildIndex = scene.Key };
            Engine.LoadScene(scene.Key, scene.Value);
        }
    }
}
