// A plain stand-in for the Unity engine, not Unity: objects, components and the hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int count;
        internal readonly int id = ++count;
        internal bool destroyed;
        public virtual string name { get; set; }

        // Copies a GameObject, or a component's whole object, with its hierarchy; references inside it point at the copies.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = source.Copy(map);
            foreach (Component c in map.Values.OfType<Component>())
            {
                c.Remap(map);
                Engine.Register(c);
            }
            copy.transform.SetParent(parent);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return (T)map[original];
        }

        /// <summary>
        /// This stub only accepts a GameObject. Unity's Object.Destroy takes any Object, such as a
        /// single component.
        /// </summary>
        public static void Destroy(GameObject obj, float t = 0f) => Engine.Destroy(obj, t);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }
        public GameObject gameObject => this;

        public GameObject(string name = "GameObject", Transform parent = null)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            transform.SetParent(parent);
        }

        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes in this stub, and no script hears of it. Unity sends OnEnable or
        /// OnDisable to the object's scripts when its active state changes.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string t) => tag == t;
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Engine.Register(c);
            return c;
        }

        internal GameObject Copy(Dictionary<Object, Object> map)
        {
            var copy = (GameObject)MemberwiseClone();
            map[this] = copy;
            copy.components = components.Select(c => c.CopyTo(copy, map)).ToList();
            copy.transform = (Transform)map[transform];
            copy.transform.children = new List<Transform>();
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(map).transform.SetParent(copy.transform);
            }
            return copy;
        }

        internal void Kill()
        {
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
            transform.children.ForEach(c => c.gameObject.Kill());
        }
    }

    public class Component : Object
    {
        static readonly Dictionary<Type, FieldInfo[]> referenceFields = new Dictionary<Type, FieldInfo[]>();
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner, Dictionary<Object, Object> map)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.Copied();
            map[this] = copy;
            return copy;
        }

        internal virtual void Copied() { }

        internal void Remap(Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(GetType()))
            {
                object value = f.GetValue(this);
                if (value is Object o && map.TryGetValue(o, out Object copy))
                {
                    f.SetValue(this, copy);
                }
                else if (value is Array items && items.Cast<object>().Any(i => i is Object io && map.ContainsKey(io)))
                {
                    var copies = (Array)items.Clone();
                    for (int i = 0; i < copies.Length; i++)
                    {
                        if (copies.GetValue(i) is Object io && map.TryGetValue(io, out Object ic)) copies.SetValue(ic, i);
                    }
                    f.SetValue(this, copies);
                }
            }
        }

        static FieldInfo[] Fields(Type type)
        {
            if (!referenceFields.TryGetValue(type, out FieldInfo[] fields))
            {
                var all = new List<FieldInfo>();
                for (Type t = type; t != typeof(Component); t = t.BaseType)
                {
                    all.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => typeof(Object).IsAssignableFrom(f.FieldType) || (f.FieldType.IsArray && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))));
                }
                referenceFields[type] = fields = all.ToArray();
            }
            return fields;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        internal override void Copied() => started = false;
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// The local position, rotation and scale are kept here, so the world position moves with
        /// the new parent. Unity's SetParent(parent) keeps the world position by default.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public Vector3 position
        {
            // The child's offset is scaled only by its parent's own localScale, not by the scales
            // of further ancestors. Unity scales it by the parent's full lossy scale.
            get => parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.localScale, localPosition);
            set
            {
                if (parent == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 v = Quaternion.Inverse(parent.rotation) * (value - parent.position);
                Vector3 s = parent.localScale;
                localPosition = new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public void LookAt(Vector3 point)
        {
            Vector3 d = point - position;
            if (d.magnitude > 0f)
            {
                float flat = new Vector2(d.x, d.z).magnitude;
                rotation = Quaternion.Euler(-MathF.Atan2(d.y, flat) * Mathf.Rad2Deg, MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0f);
            }
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }
    }
}
