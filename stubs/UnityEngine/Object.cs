// Stand-in for the Unity engine (UnityEngine): the object model — Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform — with blank placeholders for what a scene or prefab would hold.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string object_name = "";

        public virtual string name { get { return object_name; } set { object_name = value; } }

        public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original is Component ? ((Component)(Object)original).gameObject : (GameObject)(Object)original;
            GameObject copy = Placeholders.Copy(src, parent);
            if (original is GameObject) return (T)(Object)copy;
            int index = src.components.IndexOf((Component)(Object)original);
            return (T)(Object)copy.components[index];
        }

        public static void Destroy(Object obj)
        {
            if (obj == null) return;
            Host.destroy_list.Add(obj);
        }

        public static bool operator ==(Object a, Object b)
        {
            bool a_null = ReferenceEquals(a, null) || a.destroyed;
            bool b_null = ReferenceEquals(b, null) || b.destroyed;
            if (a_null || b_null) return a_null && b_null;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active_self = true;
        internal bool is_prefab;
        internal long serial;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, null, false) { }

        internal GameObject(string name, Transform parent, bool prefab)
        {
            this.name = name;
            serial = Host.next_serial++;
            is_prefab = prefab;
            // Every object here gets a RectTransform as its transform, which CopyTree's cast
            // relies on; Unity gives a plain new GameObject a Transform.
            RectTransform t = new RectTransform();
            t.game_object = this;
            components.Add(t);
            if (parent != null) t.SetParent(parent, false);
            else if (!prefab) Host.roots.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active_self; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent_t)
                    if (!t.game_object.active_self) return false;
                return true;
            }
        }

        // In the running scene: not a prefab, not destroyed.
        internal bool inScene { get { return !destroyed && !transform.root.gameObject.is_prefab; } }

        /// <summary>
        /// Only sets the flag; Unity also calls OnEnable or OnDisable on the scripts whose active
        /// state in the hierarchy changes.
        /// </summary>
        public void SetActive(bool value) { active_self = value; }

        public T GetComponent<T>()
        {
            Type type = typeof(T);
            // For a concrete component type a missing component is added and returned, where
            // Unity's GetComponent returns null; abstract types and interfaces are only searched,
            // giving null when absent.
            if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type)) return (T)(object)FindComponent(type);
            return (T)(object)GetComponent(type);
        }

        internal Component FindComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        internal Component GetComponent(Type type) { return FindComponent(type) ?? AddComponent(type); }

        internal List<MonoBehaviour> GetComponents()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (Component c in components)
                if (c is MonoBehaviour && !c.destroyed) list.Add((MonoBehaviour)c);
            return list;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.game_object = this;
            components.Add(c);
            Host.Register(c);
            // Public fields of asset or component type that are still null get blank placeholders;
            // Unity's AddComponent leaves them null.
            Placeholders.Fill(c);
            return c;
        }

        /// <summary>
        /// Only a whole-name match counts, searched depth first from each root through active
        /// objects; Unity's Find also reads a name with '/' as a path.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject root in Host.roots.ToArray())
            {
                GameObject found = Find(root, name);
                if (found != null) return found;
            }
            return null;
        }

        static GameObject Find(GameObject obj, string name)
        {
            if (!obj.active_self || obj.destroyed) return null;
            if (obj.name == name) return obj;
            foreach (Transform t in obj.transform.children.ToArray())
            {
                GameObject found = Find(t.game_object, name);
                if (found != null) return found;
            }
            return null;
        }

        // Calls the method on every MonoBehaviour of the object, as Unity's SendMessage does; a name no component has is passed over.
        public void SendMessage(string methodName, object value = null)
        {
            // A method no script has gives no error here, while Unity's SendMessage by default
            // requires a receiver and logs an error when none has it.
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                MethodInfo m = Host.FindMethod(c.GetType(), methodName, value == null ? 0 : 1);
                if (m == null && value != null) m = Host.FindMethod(c.GetType(), methodName, 0);
                if (m == null) continue;
                object[] args = m.GetParameters().Length == 0 ? null : new object[] { Host.Convert(value, m.GetParameters()[0].ParameterType) };
                Host.Call(c, m, args);
            }
        }

        public override string ToString() { return name; }
    }

    public class Component : Object
    {
        internal GameObject game_object;

        public GameObject gameObject { get { return game_object; } }
        public Transform transform { get { return game_object.transform; } }
        public string tag { get { return game_object.tag; } set { game_object.tag = value; } }
        public override string name { get { return game_object.name; } set { game_object.name = value; } }
        public T GetComponent<T>() { return game_object.GetComponent<T>(); }

        // Engine components copy their state as a whole; scripts take over their public fields (see Placeholders.Copy).
        internal virtual Component CloneFor(GameObject target)
        {
            Component c = (Component)MemberwiseClone();
            c.game_object = target;
            return c;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: changing it runs no OnEnable or OnDisable, unlike Unity's enabled
        /// property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Host.FindMethod(GetType(), methodName, 0);
            if (m == null) return null;
            return Host.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName) { Host.StopCoroutines(this, methodName); }

        internal override Component CloneFor(GameObject target)
        {
            Component c = (Component)Activator.CreateInstance(GetType(), true);
            c.game_object = target;
            // Only public instance fields are copied, with arrays cloned one level; Unity's
            // Instantiate copies serialized fields, which include private ones marked
            // SerializeField.
            foreach (FieldInfo f in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object v = f.GetValue(this);
                if (v is Array) v = ((Array)v).Clone();
                f.SetValue(c, v);
            }
            ((Behaviour)c).enabled = enabled;
            return c;
        }
    }

    public class Transform : Component
    {
        internal Transform parent_t;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 local_position;
        Vector3 local_scale = new Vector3(1f, 1f, 1f);
        Quaternion local_rotation;

        public Transform parent { get { return parent_t; } set { SetParent(value, true); } }

        public Vector3 localPosition { get { return local_position; } set { local_position = value; } }

        public Vector3 position
        {
            // Adds the parent's position and ignores its rotation and scale, which Unity's
            // position applies.
            get { return parent_t == null ? local_position : parent_t.position + local_position; }
            set { local_position = parent_t == null ? value : value - parent_t.position; }
        }

        public Vector3 localScale { get { return local_scale; } set { local_scale = value; } }

        public Quaternion localRotation { get { return local_rotation; } set { local_rotation = value; } }

        public Quaternion rotation
        {
            get { return parent_t == null ? local_rotation : Quaternion.Euler(parent_t.rotation.eulerAngles + local_rotation.eulerAngles); }
            set { local_rotation = parent_t == null ? value : Quaternion.Euler(value.eulerAngles - parent_t.rotation.eulerAngles); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parent_t != null) t = t.parent_t;
                return t;
            }
        }

        public int childCount { get { return children.Count; } }
        internal Transform[] GetChildren() { return children.ToArray(); }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            Quaternion world_rotation = rotation;
            if (parent_t != null) parent_t.children.Remove(this);
            else Host.roots.Remove(game_object);
            parent_t = p;
            if (p != null) p.children.Add(this);
            else if (!game_object.is_prefab) Host.roots.Add(game_object);
            if (worldPositionStays)
            {
                position = world;
                rotation = world_rotation;
            }
        }

        public void SetSiblingIndex(int index)
        {
            List<Transform> list = parent_t != null ? parent_t.children : null;
            // A root object keeps its place here; in Unity the index also orders the scene's root
            // objects.
            if (list == null) return;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }

        public void Rotate(Vector3 euler) { local_rotation = Quaternion.Euler(local_rotation.eulerAngles + euler); }

        // A child that the scene would hold; where there is none, a blank active child of that name stands in.
        public Transform FindChild(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                    if (c.game_object.name == part && !c.destroyed) { next = c; break; }
                // Unity's Transform.Find returns null for a missing child instead of making one.
                if (next == null) next = new GameObject(part, t, false).transform;
                t = next;
            }
            return t;
        }

        public Transform Find(string path) { return FindChild(path); }

        internal override Component CloneFor(GameObject target) { return target.transform; }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100f, 100f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = value; } }
    }

    // The blank placeholders that stand for what a scene or prefab would hold, and prefab copies.
    static class Placeholders
    {
        // One length for a public array that the scene would fill: it covers every index the game's code uses.
        internal const int ARRAY_LENGTH = 64;

        static bool IsAsset(Type t)
        {
            return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) || t == typeof(Sprite)
                || t == typeof(AudioClip) || t == typeof(Material) || t == typeof(TextAsset);
        }

        internal static void Fill(Component c)
        {
            if (c is Transform) return;
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Type t = f.FieldType;
                object v = f.GetValue(c);
                if (IsAsset(t) && !t.IsAbstract)
                {
                    if (v == null) f.SetValue(c, Make(t, f.Name, f.Name, c));
                }
                else if (t.IsArray && IsAsset(t.GetElementType()) && !t.GetElementType().IsAbstract)
                {
                    Array a = (Array)v;
                    if (a == null)
                    {
                        a = Array.CreateInstance(t.GetElementType(), ARRAY_LENGTH);
                        f.SetValue(c, a);
                    }
                    for (int i = 0; i < a.Length; i++)
                        if (a.GetValue(i) == null) a.SetValue(Make(t.GetElementType(), f.Name + "[" + i + "]", f.Name, c), i);
                }
            }
        }

        static object Make(Type t, string name, string field, Component owner_script)
        {
            GameObject owner = owner_script.gameObject;
            if (t == typeof(Sprite)) return new Sprite { name = name };
            if (t == typeof(AudioClip)) return new AudioClip { name = name };
            if (t == typeof(Material)) return new Material { name = name };
            if (t == typeof(TextAsset)) return new TextAsset { name = name };
            bool prefab = System.Text.RegularExpressions.Regex.IsMatch(field, "_def[0-9]*$");
            GameObject obj = prefab ? new GameObject(name, null, true) : new GameObject(name, owner.transform, false);
            if (prefab && Host.PrefabMade != null && t == typeof(GameObject)) Host.PrefabMade(owner_script, field, obj);
            if (t == typeof(GameObject)) return obj;
            return typeof(Transform).IsAssignableFrom(t) ? obj.transform : obj.AddComponent(t);
        }

        // Instantiate: copies the object with its children and components; references into the copied hierarchy are
        // pointed at the copy, as Unity does.
        internal static GameObject Copy(GameObject src, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(src, parent, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (!(pair.Value is MonoBehaviour)) continue;
                foreach (FieldInfo f in pair.Value.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object v = f.GetValue(pair.Value);
                    Object mapped;
                    if (v is Object && map.TryGetValue((Object)v, out mapped)) f.SetValue(pair.Value, mapped);
                    else if (v is Object[])
                    {
                        Object[] a = (Object[])v;
                        for (int i = 0; i < a.Length; i++)
                            if (a[i] != null && map.TryGetValue(a[i], out mapped)) a[i] = mapped;
                    }
                }
            }
            return copy;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(src.name + (map.Count == 0 ? "(Clone)" : ""), parent, false);
            copy.tag = src.tag;
            copy.active_self = src.active_self;
            copy.transform.localPosition = src.transform.localPosition;
            copy.transform.localScale = src.transform.localScale;
            copy.transform.localRotation = src.transform.localRotation;
            ((RectTransform)copy.transform).sizeDelta = ((RectTransform)src.transform).sizeDelta;
            map[src] = copy;
            map[src.transform] = copy.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component cc = c.CloneFor(copy);
                copy.components.Add(cc);
                Host.Register(cc);
                map[c] = cc;
            }
            foreach (Transform child in src.transform.children.ToArray())
                if (!child.destroyed) CopyTree(child.game_object, copy.transform, map);
            return copy;
        }
    }
}
