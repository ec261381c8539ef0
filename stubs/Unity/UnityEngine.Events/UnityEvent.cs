// Stands in for UnityEngine.Events.UnityEvent.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void RemoveListener(UnityAction call) => calls.Remove(call);

        public void RemoveAllListeners() => calls.Clear();

        // A listener that throws is logged and the others still run.
        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
                Engine.Guard(() => call());
        }
    }
}
