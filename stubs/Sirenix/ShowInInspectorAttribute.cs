// Stands in for Odin Inspector's ShowInInspector attribute.
using System;

namespace Sirenix.OdinInspector
{
    [AttributeUsage(AttributeTargets.All)]
    public class ShowInInspectorAttribute : Attribute
    {
    }
}
