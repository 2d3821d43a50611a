// A stand-in for the Unity engine, not Unity: objects, components and the transform hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);
        public static void DestroyImmediate(Object obj) => Engine.Remove((GameObject)obj);
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
        public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() => Engine.Objects().SelectMany(g => g.Live<T>()).ToArray();

        // Clones the prefab's object with its components and children into the active scene.
        public static T Instantiate<T>(T original, Transform parent) where T : Component
        {
            GameObject copy = original.gameObject.Clone();
            copy.transform.SetParent(parent, false);
            return (T)copy.components[original.gameObject.components.IndexOf(original)];
        }

        internal Object Copy() => (Object)MemberwiseClone();
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class GameObject : Object
    {
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, destroyed;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.roots.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;
        public static GameObject Find(string name) => Engine.Objects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);
        internal IEnumerable<T> Live<T>() => activeInHierarchy ? components.OfType<T>() : Enumerable.Empty<T>();

        internal GameObject Clone()
        {
            GameObject copy = new GameObject(name) { activeSelf = activeSelf };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.localAngle = transform.localAngle;
            foreach (Component c in components)
            {
                Component clone = (Component)c.Copy();
                clone.gameObject = copy;
                if (clone is MonoBehaviour b) b.started = false;
                copy.components.Add(clone);
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Clone().transform.SetParent(copy.transform, false);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => gameObject.Tree().SelectMany(g => g.Live<T>()).ToArray();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    // A z angle and a uniform scale (x) are all a 2D transform needs here.
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public float localAngle;
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }

        internal float scale => (parent == null ? 1 : parent.scale) * localScale.x;
        public Vector3 eulerAngles => new Vector3(0, 0, (parent == null ? 0 : parent.eulerAngles.z) + localAngle);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Turn(localPosition * parent.scale, parent.eulerAngles.z);
            set => localPosition = parent == null ? value : Turn(value - parent.position, -parent.eulerAngles.z) * (1 / parent.scale);
        }

        // Keeps the local values, as Unity does with worldPositionStays false (the only use here).
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (parent == null) Engine.roots.Remove(gameObject); else parent.children.Remove(this);
            parent = newParent;
            if (parent == null) Engine.roots.Add(gameObject); else parent.children.Add(this);
        }

        public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);
        public void Rotate(float x, float y, float z) => localAngle += z;
        public void Translate(Vector3 translation) => position += Turn(translation, eulerAngles.z);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            float degrees = axis.z < 0 ? -angle : angle;
            position = point + Turn(position - point, degrees);
            localAngle += degrees;
        }

        // Turns counter-clockwise by the given degrees about the z axis.
        static Vector3 Turn(Vector3 v, float degrees)
        {
            float c = MathF.Cos(degrees * Mathf.Deg2Rad), s = MathF.Sin(degrees * Mathf.Deg2Rad);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }
    }

    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
        public Rect rect => new Rect { width = sizeDelta.x, height = sizeDelta.y };
    }
}
