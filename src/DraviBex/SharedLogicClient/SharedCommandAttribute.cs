using System;

namespace DraviBex.SharedLogicClient
{
    /// <summary>
    /// Marks a command of the facade. The description is for readers; dispatch uses the id alone.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class SharedCommandAttribute : Attribute
    {
        public SharedCommandAttribute(string description)
        {
        }
    }
}
