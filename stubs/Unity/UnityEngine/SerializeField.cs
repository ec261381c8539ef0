// Stands in for UnityEngine.SerializeField.
using System;

namespace UnityEngine
{
    // Marks a field the inspector shows; nothing to do here.
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
