// Stands in for UnityEngine.Transform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        /// <summary>
        /// Local and world angles are one value here; Unity's eulerAngles is the world rotation.
        /// </summary>
        public Vector3 localEulerAngles { get => eulerAngles; set => eulerAngles = value; }
        public Transform parent { get => _parent; set => SetParent(value); }
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Local values are kept; Unity's SetParent keeps the world ones by default.
        /// </summary>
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
}
