// Stands in for UnityEngine.Object: names, Destroy, Instantiate and Unity's null check of destroyed objects.
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        internal bool destroyed;
        internal bool dontDestroy;

        public virtual string name { get => _name; set => _name = value; }

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && Dead(this);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj) => Engine.Destroy(obj);

        public static void Destroy(Object obj, float t) => Engine.Schedule(t, () => Engine.Destroy(obj));

        public static void DontDestroyOnLoad(Object obj) => (obj is Component c ? c.gameObject : obj).dontDestroy = true;

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            // Only a GameObject can be cloned here: this cast throws for a component, which Unity
            // clones with its object.
            GameObject copy = CloneTree((GameObject)(Object)original, null);
            copy.name = original.name + "(Clone)";
            copy.transform.SetParent(parent);
            return (T)(Object)copy;
        }

        // Builds the copy before any of its components wakes; SetParent on the root then runs the lifecycle.
        static GameObject CloneTree(GameObject src, Transform parent)
        {
            GameObject go = new GameObject(src.name, true);
            go.activeSelf = src.activeSelf;
            go.tag = src.tag;
            go.transform.SetParent(parent);
            Transform st = src.transform, t = go.transform;
            t.localPosition = st.localPosition;
            t.localScale = st.localScale;
            t.eulerAngles = st.eulerAngles;
            foreach (Component c in src.components)
            {
                if (c is Transform)
                    continue;
                go.Attach(CopyComponent(c));
            }
            foreach (Transform child in st.children)
                CloneTree(child.gameObject, t);
            return go;
        }

        static Component CopyComponent(Component c)
        {
            Component n = (Component)System.Activator.CreateInstance(c.GetType());
            for (System.Type ty = c.GetType(); ty != typeof(MonoBehaviour) && ty != typeof(Behaviour) && ty != typeof(Component); ty = ty.BaseType)
            {
                foreach (FieldInfo f in ty.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Fields are copied as they are and UnityEvent ones not at all, while Unity
                    // also carries listeners over and retargets references into the copy.
                    if (f.FieldType != typeof(Events.UnityEvent))
                        f.SetValue(n, f.GetValue(c));
                }
            }
            if (c is Behaviour b)
                ((Behaviour)n).on = b.on;
            return n;
        }
    }
}
