// Part of the engine stand-in: objects, game objects, components and their lifecycle.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string m_Name;
        public virtual string name { get => m_Name; set => m_Name = value; }

        static bool Dead(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => o is Object u ? this == u : o is null && Dead(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static void Destroy(Object obj, float t = 0)
        {
            if (Dead(obj)) return;
            if (t > 0) Host.destroyTimers.Add((obj, Time.time + t));
            else if (!Host.toDestroy.Contains(obj)) Host.toDestroy.Add(obj);
        }

        /// <summary>
        /// Any object in a hierarchy marks its root here, while Unity applies DontDestroyOnLoad
        /// only to root objects and logs a warning for a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.dontDestroy = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = (T)Clone(original, null, false);
            GameObject go = copy as GameObject ?? (copy as Component).gameObject;
            go.transform.position = position;
            go.transform.rotation = rotation;
            go.Activate();
            return copy;
        }

        static Object Clone(Object original, Transform parent, bool activate = true)
        {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            // Only GameObjects and Components can be copied here, so a ScriptableObject throws
            // this exception, while Unity's Instantiate copies it.
            if (src == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>();
            GameObject copy = CopyTree(src, map);
            copy.name = src.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            copy.transform.SetParent(parent, false);
            if (parent == null) { copy.transform.localPosition = src.transform.position; copy.transform.localRotation = src.transform.rotation; }
            if (activate) copy.Activate();
            return original is GameObject ? copy : (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name);
            go.tag = src.tag; go.layer = src.layer; go.m_Active = src.m_Active;
            map[src] = go;
            if (src.transform is RectTransform) go.AddComponent<RectTransform>();
            Transform t = go.transform, s = src.transform;
            t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
            if (s is RectTransform rs) { ((RectTransform)t).anchoredPosition = rs.anchoredPosition; ((RectTransform)t).sizeDelta = rs.sizeDelta; }
            map[s] = t;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.gameObject = go;
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in s.children.ToList())
                CopyTree(child.gameObject, map).transform.SetParent(t, false);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every instance field is copied, private ones included, unless it is marked
                    // NonSerialized, and a list or plain class object is shared with the original.
                    // Unity copies only serialized fields, makes new copies of serialized lists
                    // and classes, and leaves other private fields at their defaults.
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.Name.Contains("k__BackingField") && f.DeclaringType == typeof(Component)) continue;
                    object v = f.GetValue(from);
                    if (v != null && map.TryGetValue(v, out object inside)) v = inside;
                    else if (v is Array a && !(v is string))
                    {
                        var na = (Array)a.Clone();
                        for (int i = 0; i < na.Length; i++) { object e = na.GetValue(i); if (e != null && map.TryGetValue(e, out object m)) na.SetValue(m, i); }
                        v = na;
                    }
                    f.SetValue(to, v);
                }
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in Host.objects.ToList())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_Active = true;
        internal bool dontDestroy;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; internal set; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }
        internal bool prefab;

        public bool activeSelf => m_Active;
        public bool activeInHierarchy => !destroyed && !prefab && m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            bool was = activeInHierarchy;
            m_Active = value;
            if (!was && activeInHierarchy) Activate();
            else if (was && !activeInHierarchy) Deactivate();
        }

        internal void Activate()
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components.ToList())
                if (c is MonoBehaviour b) b.Wake();
            foreach (Transform child in transform.children.ToList()) child.gameObject.Activate();
        }

        void Deactivate()
        {
            foreach (Component c in components.ToList())
                if (c is MonoBehaviour b && b.enabled && b.awoken) { b.Send("OnDisable"); Host.StopCoroutinesOf(b); }
            foreach (Transform child in transform.children.ToList())
                if (child.gameObject.m_Active) child.gameObject.Deactivate();
        }

        public bool CompareTag(string t) => tag == t;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type need in new[] { r.m_Type0, r.m_Type1 })
                    if (need != null && GetComponent(need) == null) AddComponent(need);
            if (type == typeof(RectTransform))
            {
                if (transform is RectTransform) return transform;
                var rt = new RectTransform { gameObject = this };
                rt.TakeOver(transform);
                components[components.IndexOf(transform)] = rt;
                transform = rt;
                return rt;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b && activeInHierarchy) b.Wake();
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed);
        public T[] GetComponents<T>() => components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(transform, list, includeInactive);
            return list.ToArray();
        }
        static void Collect<T>(Transform t, List<T> list, bool includeInactive)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            list.AddRange(t.gameObject.GetComponents<T>());
            foreach (Transform c in t.children) Collect(c, list, includeInactive);
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null && !(c is Object o && !o)) return c;
            }
            return default;
        }

        public void SendMessage(string methodName, object value = null)
        {
            bool any = false;
            foreach (Component c in components.ToList())
                if (c is MonoBehaviour b && b.Send(methodName, value)) any = true;
            if (!any)
                Debug.LogError($"SendMessage {methodName} has no receiver!");
        }

        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                string[] parts = name.TrimStart('/').Split('/');
                foreach (GameObject root in Host.objects.Where(o => o.transform.parent == null && o.name == parts[0] && o.activeInHierarchy))
                {
                    Transform t = root.transform.Find(string.Join("/", parts.Skip(1)));
                    if (parts.Length == 1) return root;
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Host.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string t) => gameObject.tag == t;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public Component GetComponent(string type) => gameObject.GetComponent(type);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;
        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour b && b.awoken && gameObject.activeInHierarchy) b.Send(value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal Stack<System.Collections.IEnumerator> stack = new Stack<System.Collections.IEnumerator>();
        internal Func<bool> wait;
        internal int yieldFrame;
        internal bool done;
        internal System.Collections.IEnumerator root;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = m;
        }

        // Calls a message by name, as the engine does; true when the behaviour has it.
        internal bool Send(string name, object arg = null)
        {
            MethodInfo m = Method(GetType(), name);
            if (m == null) return false;
            var ps = m.GetParameters();
            try
            {
                object r = m.Invoke(this, ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) });
                if (r is System.Collections.IEnumerator e) StartCoroutine(e);
            }
            catch (TargetInvocationException e)
            {
                // As in the engine, a script's exception is logged and the frame goes on.
                Debug.LogError(e.InnerException);
            }
            return true;
        }

        internal void Wake()
        {
            if (destroyed) return;
            if (Host.pendingWake != null) { if (!Host.pendingWake.Contains(this)) Host.pendingWake.Add(this); return; }
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
                if (destroyed || !gameObject.activeInHierarchy) return;
                Host.pendingStart.Add(this);
            }
            if (enabled) Send("OnEnable");
        }


        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(System.Collections.IEnumerator routine) => Host.StartCoroutine(this, routine);
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            MethodInfo m = Method(GetType(), methodName);
            return StartCoroutine((System.Collections.IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }));
        }
        public void StopCoroutine(System.Collections.IEnumerator routine) => Host.StopCoroutines(c => c.owner == this && c.root == routine);
        public void StopCoroutine(Coroutine routine) => Host.StopCoroutines(c => c == routine);
        public void StopCoroutine(string methodName) => Host.StopCoroutines(c => c.owner == this && c.root != null && c.root.GetType().Name.StartsWith("<" + methodName + ">"));

        public void Invoke(string methodName, float time) => Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, at = Time.time + time });
    }

    public class ScriptableObject : Object { }
}
