// Stands in for UnityEngine.Coroutine.
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal double resumeAt;
        internal int resumeFrame;
        internal bool done;
    }
}
