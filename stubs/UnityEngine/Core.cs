// Part of the engine stand-in (not the engine): objects, game objects, components and behaviours,
// with the engine's messages found by reflection. The frame loop that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps engine objects, game objects and components in memory, calling script messages such as
    /// Awake, OnEnable and Start by name through reflection. As in Unity, a destroyed object
    /// compares equal to null and converts to false.
    /// </summary>
    public class Object
    {
        static int count;
        internal readonly int id = ++count;
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsNull(this); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (obj) Engine.ScheduleDestroy(obj, Time.time + t); }

        public static Object Instantiate(Object original) { return Clone(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in Engine.Objects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (var c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
            }
            var array = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) array.SetValue(found[i], i);
            return (Object[])array;
        }
        public static Object FindObjectOfType(Type type) { var all = FindObjectsOfType(type); return all.Length > 0 ? all[0] : null; }

        // Clones a game object's whole hierarchy (or a component's object): every component's fields are copied,
        // references into the original hierarchy pointing at the clone's counterparts.
        static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var root = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = CloneObject(root.transform, null, map).gameObject;
            copy.name = root.name + "(Clone)";
            foreach (var pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, typeof(Behaviour), map);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            if (copy.inScene) copy.Activate();
            return original is GameObject ? copy : (Object)map[original];
        }

        static Transform CloneObject(Transform t, Transform parent, Dictionary<object, object> map)
        {
            var src = t.gameObject;
            var go = new GameObject(src.name);
            go.tag = src.tag;
            go.activeSelf = src.activeSelf;
            map[src] = go;
            var tr = go.transform;
            map[t] = tr;
            if (parent != null) tr.SetParent(parent, false);
            tr.localPosition = t.localPosition;
            tr.localRotation = t.localRotation;
            tr.localScale = t.localScale;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = go;
                if (c is Behaviour b) ((Behaviour)cc).enabledField = b.enabledField;
                go.components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in t.children) CloneObject(child, tr, map);
            return tr;
        }

        /// <summary>
        /// Copies every instance field, private and non-serialized ones included, from each class
        /// below Behaviour or Component. Unity's Instantiate copies only serialized fields, so
        /// fields it would leave at their initial values keep the original's values here.
        /// </summary>
        static void CopyFields(object from, object to, Type stopAt, Dictionary<object, object> map)
        {
            for (var type = from.GetType(); type != null && type != stopAt && type != typeof(Component) && type != typeof(object); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        /// <summary>
        /// Arrays, List&lt;&gt; and [Serializable] classes with a parameterless constructor are
        /// deep-copied. Any other object, a Dictionary for example, is shared with the original
        /// here, where Unity gives it its initial value in the clone because it is not serialized.
        /// </summary>
        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (map.TryGetValue(v, out var mapped)) return mapped;
            if (v is Object || v is Delegate) return v;
            if (v is Array a)
            {
                var ac = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) ac.SetValue(CopyValue(a.GetValue(i), map), i);
                return ac;
            }
            var vt = v.GetType();
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                var lc = (IList)Activator.CreateInstance(vt);
                foreach (var item in (IList)v) lc.Add(CopyValue(item, map));
                return lc;
            }
            if (vt.IsDefined(typeof(SerializableAttribute), false) && vt.GetConstructor(Type.EmptyTypes) != null)
            {
                var oc = Activator.CreateInstance(vt);
                map[v] = oc;
                CopyFields(v, oc, typeof(object), map);
                return oc;
            }
            return v;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        public bool activeSelf { get; internal set; } = true;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            inScene = !Engine.BuildingPrefab;
            Engine.Register(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public static GameObject Find(string name)
        {
            var parts = name.TrimStart('/').Split('/');
            foreach (var go in Engine.Objects())
            {
                if (go.name != parts[0] || !go.activeInHierarchy) continue;
                if (parts.Length == 1) return go;
                var t = go.transform.Find(name.TrimStart('/').Substring(parts[0].Length + 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag) { var all = FindGameObjectsWithTag(tag); return all.Length > 0 ? all[0] : null; }
        /// <summary>
        /// Any tag is accepted. A tag that is not defined gives an empty array in this stub (and
        /// null from the single-object finders), unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var found = new List<GameObject>();
            foreach (var go in Engine.Objects()) if (go.tag == tag && go.activeInHierarchy) found.Add(go);
            return found.ToArray();
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy && inScene) { if (value) Activate(); else Deactivate(); }
        }

        // Awake and OnEnable for the scripts of an object and its children that have just become active.
        internal void Activate()
        {
            if (!activeInHierarchy || !inScene || Engine.Loading) return;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    if (!mb.awoken) { mb.awoken = true; mb.Call("Awake"); }
                    if (mb.enabledField) mb.Call("OnEnable");
                }
            foreach (var child in transform.children.ToArray()) child.gameObject.Activate();
        }

        internal void Deactivate()
        {
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    Engine.StopCoroutines(mb, null);
                    if (mb.enabledField && mb.awoken) mb.Call("OnDisable");
                }
            foreach (var child in transform.children.ToArray()) if (child.gameObject.activeSelf) child.gameObject.Deactivate();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        /// <summary>
        /// No checks are made on the type here. Unlike Unity, RequireComponent dependencies are not
        /// added and DisallowMultipleComponent is not enforced.
        /// </summary>
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb && inScene && activeInHierarchy && !Engine.Loading)
            {
                mb.awoken = true;
                mb.Call("Awake");
                if (mb.enabledField) mb.Call("OnEnable");
            }
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (var c in components) if (!c.destroyed && c is T t) found.Add(t);
            return found.ToArray();
        }
        public T GetComponentInChildren<T>() { var all = GetComponentsInChildren<T>(); return all.Length > 0 ? all[0] : default(T); }
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(found);
            return found.ToArray();
        }
        void Collect<T>(List<T> found)
        {
            if (!activeInHierarchy) return;
            foreach (var c in components) if (!c.destroyed && c is T t) found.Add(t);
            foreach (var child in transform.children) child.gameObject.Collect(found);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        /// <summary>
        /// Scripts on inactive objects receive the message here too, where Unity sends no messages
        /// to inactive objects.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && mb.Call(methodName, value, value != null)) received = true;
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        internal GameObject gameObjectField;
        public GameObject gameObject { get { return gameObjectField; } internal set { gameObjectField = value; } }
        public Transform transform { get { return gameObjectField.transform; } }
        public override string name { get { return gameObjectField.name; } set { gameObjectField.name = value; } }
        public string tag { get { return gameObjectField.tag; } set { gameObjectField.tag = value; } }
        public T GetComponent<T>() { return gameObjectField.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObjectField.GetComponentsInChildren<T>(); }
        public void SendMessage(string methodName) { gameObjectField.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { gameObjectField.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;
        public bool enabled
        {
            get { return enabledField; }
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                if (this is MonoBehaviour mb && mb.awoken && gameObject.inScene && gameObject.activeInHierarchy)
                    mb.Call(value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return enabledField && !destroyed && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

        static MethodInfo[] Methods(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            var list = new List<MethodInfo>();
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition())) list.Add(m);
            return methods[(type, name)] = list.ToArray();
        }

        internal bool Call(string name) { return Call(name, null, false); }

        // Calls the named method (any access) with the value when it takes one; false when the script has none.
        internal bool Call(string name, object value, bool hasValue)
        {
            var found = Methods(GetType(), name);
            if (found.Length == 0) return false;
            var m = Array.Find(found, x => x.GetParameters().Length == (hasValue ? 1 : 0)) ?? found[0];
            var ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                var pt = ps[0].ParameterType;
                object arg = value;
                if (arg == null) arg = pt.IsValueType ? Activator.CreateInstance(pt) : null;
                else if (!pt.IsInstanceOfType(arg) && arg is IConvertible) arg = Convert.ChangeType(arg, pt);
                args = new[] { arg };
            }
            try { Engine.Return = m.Invoke(this, args); }
            catch (TargetInvocationException e) { Engine.Report(e.InnerException, this, name); }
            return true;
        }

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke(string methodName) { Engine.CancelInvokes(this, methodName); }
        public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            Call(methodName, value, value != null);
            return Engine.StartCoroutine(this, Engine.Return as IEnumerator, methodName);
        }
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this, null); }

        public static void print(object message) { Debug.Log(message); }
    }
}
