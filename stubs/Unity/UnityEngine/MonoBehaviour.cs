// Stands in for UnityEngine.MonoBehaviour: coroutines and invokes.
using System;
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started, queued;
        internal int order;
        internal Action update;

        // Runs the first step at once, as Unity does; an inactive object cannot start one.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { routine = routine, owner = this };
            Engine.coroutines.Add(c);
            Engine.Step(c);
            return c;
        }

        public void StopCoroutine(Coroutine routine) => routine.done = true;

        public void StopAllCoroutines() => Engine.StopCoroutines(this);

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);

        // A negative rate means once. Invokes keep running while the object is inactive, as in Unity.
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Engine.time + time, rate = repeatRate });
        }

        public void CancelInvoke() => Engine.invokes.ForEach(i => i.dead |= i.owner == this);

        public void CancelInvoke(string methodName) => Engine.invokes.ForEach(i => i.dead |= i.owner == this && i.method == methodName);

        public bool IsInvoking(string methodName) => Engine.invokes.Exists(i => !i.dead && i.owner == this && i.method == methodName);
    }
}
