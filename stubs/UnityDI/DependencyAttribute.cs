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
}
