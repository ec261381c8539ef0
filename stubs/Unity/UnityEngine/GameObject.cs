// Stands in for UnityEngine.GameObject.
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
            // Every object gets a RectTransform in this stub, unlike Unity, where a new GameObject
            // gets a plain Transform.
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

        /// <summary>
        /// Inactive children are searched too here, unlike Unity, whose default skips components on
        /// inactive objects.
        /// </summary>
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
}
