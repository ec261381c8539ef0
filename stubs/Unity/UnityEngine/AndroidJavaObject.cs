// Stands in for UnityEngine.AndroidJavaObject: calls by method name, answered by the subclasses.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public void Call(string methodName, params object[] args) => Run(methodName, args);

        public T Call<T>(string methodName, params object[] args) => (T)Run(methodName, args);

        internal virtual object Run(string methodName, object[] args) => throw new Exception("AndroidJavaObject: no method " + methodName);

        public void Dispose()
        {
        }
    }
}
