// Stands in for Odin Inspector's inspector attributes; they change nothing at run time.
using System;

namespace Sirenix.OdinInspector
{
    [AttributeUsage(AttributeTargets.All)]
    public class DisableInNonPrefabsAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public class HideInPrefabAssetsAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public class ShowIfAttribute : Attribute
    {
        public ShowIfAttribute(string condition)
        {
        }
    }
}
