// Stand-in for the Unity engine (UnityEngine): objects, GameObjects, components and copies of them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace UnityEngine
{
    public enum HideFlags
    {
        DontSave = 52,
        HideAndDontSave = 61
    }

    public class Object
    {
        internal static List<Object> all = new List<Object>();
        internal static List<Object> toDestroy = new List<Object>();
        internal bool destroyed;
        private string m_name = "";
        public HideFlags hideFlags;

        public Object()
        {
            all.Add(this);
        }

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (!a || !b)
                return !a && !b;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object obj ? this == obj : other == null && !this;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : (GameObject)target;
            // Unity honours this only for root objects and warns on a child; this stub marks the
            // child's root instead, so the whole tree survives scene loads.
            go.transform.root.gameObject.kept = true;
        }

        public static void Destroy(Object obj)
        {
            if (obj)
                toDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!obj)
                return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList())
                    DestroyImmediate(child.gameObject);
                foreach (Component component in go.components.ToList())
                    DestroyImmediate(component);
                if (go.transform.parent)
                    go.transform.parent.children.Remove(go.transform);
            }
            else if (obj is Component component && !(obj is Transform))
            {
                component.gameObject.components.Remove(component);
            }
            // This stub marks the object destroyed without calling OnDisable or OnDestroy, which
            // Unity calls on destroyed behaviours.
            obj.destroyed = true;
            all.Remove(obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return all.OfType<T>().FirstOrDefault(o => (o as Component)?.gameObject.activeInHierarchy ?? (o as GameObject)?.activeInHierarchy ?? true);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            T copy = Instantiate(original, parent);
            GameObject go = copy is Component c ? c.gameObject : copy as GameObject;
            go.transform.position = position;
            go.transform.rotation = rotation;
            return copy;
        }

        // copies the whole hierarchy: references inside it point into the copy, others stay
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original is Component c ? c.gameObject : original as GameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
            {
                if (pair.Key is Component)
                    CopyFields(pair.Key, pair.Value, typeof(Component), map);
            }
            copy.name = source.name + "(Clone)";
            copy.transform.SetParent(parent);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.hideFlags = source.hideFlags;
            copy.activeSelf = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.components)
            {
                if (component is Transform)
                    continue;
                // Copied components are built without calling Awake or OnEnable, which Unity calls
                // on an instantiated active object.
                Component added = (Component)Activator.CreateInstance(component.GetType(), true);
                added.gameObject = copy;
                copy.components.Add(added);
                map[component] = added;
            }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform);
            return copy;
        }

        static void CopyFields(object from, object to, Type stop, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != stop && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // This stub copies every field not marked NonSerialized, private ones
                    // included; Unity copies only public fields and those marked SerializeField.
                    if (!field.IsNotSerialized)
                        field.SetValue(to, CopyValue(field.GetValue(from), map));
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj)
                return map.TryGetValue(obj, out Object copy) ? copy : obj;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copy.Add(CopyValue(item, map));
                return copy;
            }
            // A null field of a serializable class stays null in the copy here, whereas Unity's
            // serializer fills it with a new instance.
            if (value != null && value.GetType().IsClass && value.GetType().IsSerializable && !(value is string) && value.GetType().Assembly != typeof(object).Assembly)
            {
                object copy = FormatterServices.GetUninitializedObject(value.GetType());
                CopyFields(value, copy, typeof(object), map);
                return copy;
            }
            return value;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept;
        public bool activeSelf = true;
        public Transform transform;

        public GameObject()
        {
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
        }

        public GameObject(string name) : this()
        {
            this.name = name;
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // This stub only sets the flag; Unity also calls OnEnable or OnDisable, and Awake on
            // first activation.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            // This stub calls Awake even when the object is inactive; Unity calls it only on an
            // active object, and also calls OnEnable.
            Engine.Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            // This stub collects components from inactive children too; Unity's default call skips
            // inactive objects.
            List<T> found = new List<T>(components.OfType<T>());
            foreach (Transform child in transform.children)
                found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            return found.ToArray();
        }

        // a name, or a "Parent/Child" path from a root object; active objects only
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            List<GameObject> active = all.OfType<GameObject>().Where(go => go.activeInHierarchy).ToList();
            if (parts.Length == 1)
                return active.FirstOrDefault(go => go.name == name);
            GameObject found = active.FirstOrDefault(go => !go.transform.parent && go.name == parts[0]);
            for (int i = 1; i < parts.Length && found; i++)
                found = found.transform.children.Select(t => t.gameObject).FirstOrDefault(go => go.activeSelf && go.name == parts[i]);
            return found;
        }
    }

    public class Component : Object
    {
        [NonSerialized] public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform root
        {
            get { return parentTransform ? parentTransform.root : this; }
        }

        public Vector3 up
        {
            get { return rotation * new Vector3(0f, 1f, 0f); }
        }

        public void SetParent(Transform value)
        {
            if (parentTransform)
                parentTransform.children.Remove(this);
            parentTransform = value;
            if (value)
                value.children.Add(this);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public int GetSiblingIndex()
        {
            // A root object always reports 0 here, while Unity gives its place among the scene's
            // roots.
            return parentTransform ? parentTransform.children.IndexOf(this) : 0;
        }

        public void SetSiblingIndex(int index)
        {
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(index, this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class ScriptableObject : Object
    {
    }

    public static class Resources
    {
        // every object not destroyed, inactive and asset-like ones too
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return Object.all.OfType<T>().ToArray();
        }
    }
}
