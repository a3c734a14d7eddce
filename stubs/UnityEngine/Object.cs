// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): the lifecycle messages, coroutines, Instantiate and Destroy, as the scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }

    public class Object
    {
        public string name;
        internal bool destroyed;
        internal bool keepOnLoad;

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => (bool)a || (bool)b ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Gives only the name here, unlike Unity, whose ToString adds the type in parentheses.
        /// </summary>
        public override string ToString() => name;

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o is Component c ? c.gameObject : o as GameObject;
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            go.keepOnLoad = true;
        }

        /// <summary>
        /// Takes only a GameObject here, so a component throws on the cast, and no OnDestroy is
        /// called, unlike Unity, which also destroys components and calls OnDestroy.
        /// </summary>
        public static void DestroyImmediate(Object o)
        {
            var go = (GameObject)o;
            if (go.activeInHierarchy) go.Deactivate();
            go.transform.SetParent(null, false, false);
            go.MarkDestroyed();
        }

        /// <summary>
        /// Searches components only, so GameObject as the type finds nothing here, unlike Unity,
        /// which returns the active GameObjects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var res = new List<T>();
            foreach (GameObject go in GameObject.all.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T t) res.Add(t);
            return res.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject src = original is Component oc ? oc.gameObject : original as GameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone(src, null, map);
            copy.name = src.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            if (copy.activeInHierarchy) copy.Activate();
            return (T)map[original];
        }

        static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag };
            go.activeSelf = src.activeSelf;
            go.transform.SetParent(parent, false, false);
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localScale = src.transform.localScale;
            go.transform.localEulerAngles = src.transform.localEulerAngles;
            go.transform.sizeDelta = src.transform.sizeDelta;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType());
                if (c is Behaviour b) ((Behaviour)n).enabledField = b.enabled;
                go.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children.ToArray()) Clone(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (v is Array a)
            {
                var n = (Array)a.Clone();
                for (int i = 0; i < n.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList l && v.GetType().IsGenericType)
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in l) n.Add(Remap(e, map));
                return n;
            }
            // Any other reference is shared with the original here, whereas Unity's Instantiate
            // gives the clone its own copy of serializable class fields.
            return v;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            // Every GameObject gets a RectTransform here, unlike Unity, where only UI objects do.
            transform = new RectTransform();
            Attach(transform);
            all.Add(this);
        }

        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal void Attach(Component c)
        {
            c.gameObject = this;
            // The name is copied once, so renaming the GameObject later leaves its components'
            // names unchanged, unlike Unity, where they share one name.
            c.name = name;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            if (activeInHierarchy && c is MonoBehaviour m) m.Wake();
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T[] GetComponentsInChildren<T>()
        {
            var res = new List<T>();
            Collect(res);
            return res.ToArray();
        }

        void Collect<T>(List<T> res)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components)
                if (c is T t) res.Add(t);
            foreach (Transform child in transform.children) child.gameObject.Collect(res);
        }

        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            bool before = activeInHierarchy;
            if (before) Deactivate();
            activeSelf = value;
            if (!before && activeInHierarchy) Activate();
        }

        internal void Activate()
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour m && !m.destroyed && activeInHierarchy) m.Wake();
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.activeSelf) child.gameObject.Activate();
        }

        internal void Deactivate()
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour m) m.Sleep();
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.activeSelf) child.gameObject.Deactivate();
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            all.Remove(this);
            foreach (Component c in components) c.destroyed = true;
            foreach (Transform child in transform.children) child.gameObject.MarkDestroyed();
        }

        /// <summary>
        /// Matches the whole name only, unlike Unity, which also accepts a path with slashes.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in all)
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        public void SendMessage(string method, object value)
        {
            foreach (Component c in components.ToArray())
            {
                MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // A missing receiver is silently skipped here, while Unity logs an error by
                // default.
                if (m != null) m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public bool CompareTag(string t) => gameObject.CompareTag(t);
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;

        public bool enabled
        {
            get => enabledField;
            set
            {
                if (value == enabledField) return;
                enabledField = value;
                if (this is MonoBehaviour m && gameObject.activeInHierarchy)
                {
                    if (value) m.Call("OnEnable"); else m.Call("OnDisable");
                }
            }
        }

        public bool isActiveAndEnabled => enabledField && gameObject.activeInHierarchy;
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal float wait;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal bool awoken, started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        internal void Call(string message)
        {
            var key = (GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[key] = m;
            }
            if (m != null)
            {
                try { m.Invoke(this, null); }
                catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
        }

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
            if (enabledField && !destroyed) Call("OnEnable");
        }

        internal void Sleep()
        {
            coroutines.Clear();
            if (enabledField) Call("OnDisable");
        }

        /// <summary>
        /// Starts even on an inactive GameObject here, unlike Unity, which refuses with an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        public void StopAllCoroutines() => coroutines.Clear();

        internal void StepCoroutines(float dt)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                c.wait -= dt;
                if (c.wait <= 0 && coroutines.Contains(c)) Step(c);
            }
        }

        void Step(Coroutine c)
        {
            // Any yielded value other than WaitForSeconds, such as a nested coroutine, resumes on
            // the next step here, unlike Unity, which waits for it to finish.
            if (!c.routine.MoveNext()) coroutines.Remove(c);
            else c.wait = c.routine.Current is WaitForSeconds w ? w.seconds : 0;
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentField;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;
        public Vector2 sizeDelta;

        public Transform parent
        {
            get => parentField;
            set => SetParent(value);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            // Ignores the parent's rotation and scale here, unlike Unity, which applies both to a
            // world position.
            get => parentField == null ? localPosition : parentField.position + localPosition;
            set => localPosition = parentField == null ? value : value - parentField.position;
        }

        public Vector3 eulerAngles
        {
            // Returns the local angles here, unlike Unity, whose eulerAngles are the world
            // rotation.
            get => localEulerAngles;
            set => localEulerAngles = value;
        }

        public void SetParent(Transform p) => SetParent(p, true, true);

        internal void SetParent(Transform p, bool keepWorld, bool notify)
        {
            bool before = gameObject.activeInHierarchy;
            Vector3 world = position;
            parentField?.children.Remove(this);
            parentField = p;
            p?.children.Add(this);
            if (keepWorld) position = world;
            if (!notify) return;
            bool after = gameObject.activeInHierarchy;
            if (before && !after) gameObject.Deactivate();
            else if (!before && after) gameObject.Activate();
        }
    }

    public class RectTransform : Transform
    {
    }
}
