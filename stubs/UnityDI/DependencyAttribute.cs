// Stand-in for the UnityDI package's injection markers.
using System;

namespace UnityDI
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class DependencyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class InjectAttribute : Attribute
    {
    }

    /// <summary>
    /// A component reference that the prefab holds, filled as a serialized field is.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class InjectComponentAttribute : Attribute
    {
    }
}
