// Stand-in for the engine's calls into scripts' message methods (Awake, Start, Update ...).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        private static readonly Dictionary<(Type, string, int), MethodInfo> _methods = new Dictionary<(Type, string, int), MethodInfo>();

        // The most derived instance method of that name and parameter count, public or not.
        internal static MethodInfo Find(Type type, string name, int parameters = 0)
        {
            var key = (type, name, parameters);
            if (!_methods.TryGetValue(key, out MethodInfo found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length == parameters && !m.IsGenericMethodDefinition)
                        {
                            found = m;
                            break;
                        }
                    }
                }
                _methods[key] = found;
            }
            return found;
        }

        internal static object Call(Object target, string name)
        {
            MethodInfo m = Find(target.GetType(), name);
            return m == null ? null : Run(target, m, null);
        }

        // Exceptions are logged and the caller goes on, as the engine does.
        internal static object Run(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }
    }
}
