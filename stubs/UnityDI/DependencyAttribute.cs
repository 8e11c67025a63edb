// Stand-in for the UnityDI package's injection marker.
using System;

namespace UnityDI
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class DependencyAttribute : Attribute
    {
    }
}
