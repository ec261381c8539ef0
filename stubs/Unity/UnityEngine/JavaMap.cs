// Stands in for the Java map the activity hands out for event parameters.
using System.Collections.Generic;

namespace UnityEngine
{
    internal sealed class JavaMap : AndroidJavaObject
    {
        readonly Dictionary<string, string> map = new Dictionary<string, string>();

        internal override object Run(string methodName, object[] args)
        {
            if (methodName != "put")
                return base.Run(methodName, args);
            map[(string)args[0]] = (string)args[1];
            return null;
        }

        public override string ToString() => string.Join(", ", map);
    }
}
