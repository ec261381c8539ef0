// Stands in for Unity's player loop: MonoBehaviour messages, coroutines, invokes, end-of-frame destroys and scene loads.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityStub;

namespace UnityEngine
{
    internal static class Engine
    {
        internal sealed class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double at;
            internal float rate;
            internal bool dead;
        }

        const double Eps = 1e-6;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> starts = new List<MonoBehaviour>();
        static readonly List<(double at, Action action)> timers = new List<(double, Action)>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static string sceneToLoad;
        internal static double time;
        internal static float deltaTime;
        internal static int frame;
        static int added;

        internal static void Register(MonoBehaviour mb)
        {
            mb.order = added++;
            // Only Update is bound for the per-frame pass, so LateUpdate and FixedUpdate are never
            // called, though Unity calls both.
            MethodInfo m = Method(mb.GetType(), "Update", 0);
            if (m != null)
                mb.update = (Action)Delegate.CreateDelegate(typeof(Action), mb, m);
            behaviours.Add(mb);
        }

        static MethodInfo Method(Type type, string name, int argCount)
        {
            if (methods.TryGetValue((type, name, argCount), out MethodInfo m))
                return m;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = Array.Find(t.GetMethods(flags), x => x.Name == name && x.GetParameters().Length == argCount);
            return methods[(type, name, argCount)] = m;
        }

        // Calls a message method by name (private ones too); false when the type has none.
        internal static bool Message(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = Method(mb.GetType(), name, args.Length);
            if (m == null)
                return false;
            try
            {
                m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static void Refresh(GameObject go)
        {
            if (!go.scene || go.destroyed)
                return;
            foreach (Component c in go.components.ToArray())
                RefreshComponent(c);
            foreach (Transform t in go.transform.children.ToArray())
                Refresh(t.gameObject);
        }

        // Brings one component's Awake/OnEnable/OnDisable up to date with its object's state.
        internal static void RefreshComponent(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.destroyed || !mb.gameObject.scene)
                return;
            if (!mb.awoken && mb.gameObject.activeInHierarchy)
            {
                mb.awoken = true;
                Message(mb, "Awake");
            }
            bool live = mb.on && mb.gameObject.activeInHierarchy;
            if (live && !mb.live)
            {
                mb.live = true;
                if (!mb.started && !mb.queued)
                {
                    mb.queued = true;
                    starts.Add(mb);
                }
                Message(mb, "OnEnable");
            }
            else if (!live && mb.live)
            {
                mb.live = false;
                Message(mb, "OnDisable");
            }
            if (!mb.gameObject.activeInHierarchy)
                StopCoroutines(mb);
        }

        internal static void StopCoroutines(MonoBehaviour mb) => coroutines.ForEach(c => c.done |= c.owner == mb);

        internal static void Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext())
                {
                    c.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                c.done = true;
                Debug.LogException(e);
                return;
            }
            c.resumeFrame = frame + 1;
            // Only WaitForSeconds sets a time to wait for; any other yielded value, a nested
            // coroutine included, resumes on the next frame, where Unity waits for a yielded
            // coroutine to finish.
            c.resumeAt = c.routine.Current is WaitForSeconds w ? time + w.seconds : 0;
        }

        internal static void Schedule(float delay, Action action) => timers.Add((time + delay, action));

        internal static void Destroy(Object obj)
        {
            if (!doomed.Contains(obj))
                doomed.Add(obj);
        }

        internal static GameObject FindActive(Predicate<GameObject> match)
        {
            foreach (GameObject root in roots.ToArray())
            {
                GameObject found = FindActive(root, match);
                if (found != null)
                    return found;
            }
            return null;
        }

        static GameObject FindActive(GameObject go, Predicate<GameObject> match)
        {
            if (!go.activeInHierarchy)
                return null;
            if (match(go))
                return go;
            foreach (Transform t in go.transform.children)
            {
                GameObject found = FindActive(t.gameObject, match);
                if (found != null)
                    return found;
            }
            return null;
        }

        internal static void Frame()
        {
            // Time moves by a fixed step: 1/targetFrameRate, or 1/30 s while that is -1 or 0, so
            // 60 gives about 0.0167 s per frame, where Unity uses the real time each frame took.
            deltaTime = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
            time += deltaTime;
            frame++;
            Input.held.UnionWith(Input.pressed);
            Input.pressed.Clear();

            while (starts.Count > 0)
            {
                MonoBehaviour[] batch = starts.ToArray();
                starts.Clear();
                // Starts run in the order the behaviours were registered, an order Unity does not
                // promise between scripts.
                Array.Sort(batch, (a, b) => a.order.CompareTo(b.order));
                foreach (MonoBehaviour mb in batch)
                {
                    mb.queued = false;
                    if (mb.live && !mb.started && !mb.destroyed)
                    {
                        mb.started = true;
                        Message(mb, "Start");
                    }
                }
            }

            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.update != null && mb.live && mb.started && !mb.destroyed)
                    Guard(mb.update);
            }

            foreach (Invocation i in invokes.ToArray())
            {
                if (i.dead || i.at > time + Eps)
                    continue;
                if (i.rate < 0)
                    i.dead = true;
                else
                    i.at += i.rate;
                Message(i.owner, i.method);
            }
            invokes.RemoveAll(i => i.dead);

            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && frame >= c.resumeFrame && time + Eps >= c.resumeAt)
                    Step(c);
            }
            coroutines.RemoveAll(c => c.done);

            foreach (var timer in timers.ToArray())
            {
                if (timer.at <= time + Eps)
                {
                    timers.Remove(timer);
                    Guard(timer.action);
                }
            }

            DG.Tweening.Tweens.Update(deltaTime);

            while (doomed.Count > 0)
            {
                Object[] batch = doomed.ToArray();
                doomed.Clear();
                foreach (Object o in batch)
                    Kill(o);
            }
            if (sceneToLoad != null)
            {
                string scene = sceneToLoad;
                sceneToLoad = null;
                foreach (GameObject root in roots.ToArray())
                {
                    if (!root.dontDestroy)
                        Kill(root);
                }
                // With no builder set on the host, the old roots are gone and no new scene
                // appears.
                Host.SceneBuilder?.Invoke(scene);
            }
            Input.held.Clear();
        }

        // Destroys now: OnDisable down the tree, then OnDestroy, then the objects read as null.
        static void Kill(Object o)
        {
            if (o.destroyed)
                return;
            if (o is GameObject go)
            {
                List<MonoBehaviour> all = new List<MonoBehaviour>();
                Collect(go, all);
                foreach (MonoBehaviour mb in all)
                {
                    if (mb.live)
                    {
                        mb.live = false;
                        Message(mb, "OnDisable");
                    }
                }
                foreach (MonoBehaviour mb in all)
                {
                    if (mb.awoken)
                        Message(mb, "OnDestroy");
                }
                if (go.transform.parent != null)
                    go.transform.parent.children.Remove(go.transform);
                else
                    roots.Remove(go);
                MarkDead(go);
                return;
            }
            if (o is MonoBehaviour b)
            {
                if (b.live)
                    Message(b, "OnDisable");
                if (b.awoken)
                    Message(b, "OnDestroy");
                Forget(b);
            }
            if (o is Component c)
                c.gameObject.components.Remove(c);
            o.destroyed = true;
        }

        static void Collect(GameObject go, List<MonoBehaviour> all)
        {
            foreach (Component c in go.components)
            {
                if (c is MonoBehaviour mb)
                    all.Add(mb);
            }
            foreach (Transform t in go.transform.children)
                Collect(t.gameObject, all);
        }

        static void MarkDead(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour mb)
                    Forget(mb);
            }
            foreach (Transform t in go.transform.children)
                MarkDead(t.gameObject);
        }

        static void Forget(MonoBehaviour mb)
        {
            mb.live = false;
            behaviours.Remove(mb);
            StopCoroutines(mb);
            invokes.ForEach(i => i.dead |= i.owner == mb);
        }

        // Drops the whole world at once, without callbacks.
        internal static void Reset()
        {
            foreach (GameObject root in roots.ToArray())
                MarkDead(root);
            roots.Clear();
            behaviours.Clear();
            starts.Clear();
            coroutines.Clear();
            invokes.Clear();
            timers.Clear();
            doomed.Clear();
            DG.Tweening.Tweens.all.Clear();
            Resources.cache.Clear();
            Input.held.Clear();
            Input.pressed.Clear();
            sceneToLoad = null;
            time = 0;
            deltaTime = 0;
            frame = 0;
            Application.targetFrameRate = -1;
        }
    }
}
