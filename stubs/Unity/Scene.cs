// Stands in for Unity's scene graph: GameObject, Component, Behaviour, Transform and RectTransform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        // False for prefab templates: they are not in the scene and never wake.
        internal readonly bool scene;
        public string tag = "Untagged";

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool scene)
        {
            this.name = name;
            this.scene = scene;
            transform = new RectTransform();
            Attach(transform);
            if (scene)
                Engine.roots.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => scene && !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            activeSelf = value;
            Engine.Refresh(this);
        }

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        // A missing component is added, so the scene holds whatever the scripts look up.
        public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType) ?? AddComponent(type);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            Attach(c);
            Engine.RefreshComponent(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (scene && c is MonoBehaviour mb)
                Engine.Register(mb);
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            T found = (T)components.Find(c => c is T);
            for (int i = 0; found == null && i < transform.childCount; i++)
                found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
            return found;
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour mb && !Engine.Message(mb, methodName, value))
                    Engine.Message(mb, methodName);
            }
        }

        public static GameObject FindGameObjectWithTag(string tag) => Engine.FindActive(go => go.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public Component GetComponent(Type type) => gameObject.GetComponent(type);

        public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        internal bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                if (on == value)
                    return;
                on = value;
                Engine.RefreshComponent(this);
            }
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Vector3 localEulerAngles { get => eulerAngles; set => eulerAngles = value; }
        public Transform parent { get => _parent; set => SetParent(value); }
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform parent)
        {
            if (_parent != null)
                _parent.children.Remove(this);
            else
                Engine.roots.Remove(gameObject);
            _parent = parent;
            if (parent != null)
                parent.children.Add(this);
            else if (gameObject.scene)
                Engine.roots.Add(gameObject);
            Engine.Refresh(gameObject);
        }

        public int GetSiblingIndex() => _parent.children.IndexOf(this);

        public void SetSiblingIndex(int index)
        {
            _parent.children.Remove(this);
            _parent.children.Insert(Math.Min(index, _parent.children.Count), this);
        }

        // Missing objects along the path are made (active), as the scene would have them.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = t.children.Find(c => c.name == part);
                if (next == null)
                {
                    next = new GameObject(part, t.gameObject.scene).transform;
                    next.SetParent(t);
                }
                t = next;
            }
            return t;
        }

        public void Translate(Vector3 translation) => localPosition += translation;

        public void Rotate(Vector3 axis, float angle) => eulerAngles += axis * angle;
    }

    public class RectTransform : Transform
    {
        // Anchors are not modelled: the anchored position is the local position's x and y.
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
