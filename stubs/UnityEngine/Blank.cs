// Stand-in for the engine's prefab and asset data: blank objects of a type, completed from JSON.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine.UI;

namespace UnityEngine
{
    internal static class Blank
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<string, Type> _named = new Dictionary<string, Type>();
        private static readonly Dictionary<Type, Type> _resolved = new Dictionary<Type, Type>();

        // The types of this assembly and of the ones built on it.
        private static IEnumerable<Type> AllTypes()
        {
            string own = typeof(Object).Assembly.GetName().Name;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a != typeof(Object).Assembly && !a.GetReferencedAssemblies().Any(n => n.Name == own))
                {
                    continue;
                }
                Type[] types;
                try
                {
                    types = a.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                foreach (Type t in types)
                {
                    yield return t;
                }
            }
        }

        // The component or scriptable object type of that simple name, or null.
        internal static Type TypeNamed(string name)
        {
            if (!_named.TryGetValue(name, out Type found))
            {
                Type t = AllTypes().FirstOrDefault(x => x.Name == name && (typeof(Component).IsAssignableFrom(x) || typeof(ScriptableObject).IsAssignableFrom(x)));
                found = t == null ? null : Resolve(t);
                _named[name] = found;
            }
            return found;
        }

        // The type itself, or the one concrete subclass that the game has of it; null for an abstract type without one.
        internal static Type Resolve(Type t)
        {
            if (t.Assembly == typeof(Object).Assembly && !t.IsAbstract)
            {
                return t;
            }
            if (!_resolved.TryGetValue(t, out Type r))
            {
                Type[] subs = AllTypes().Where(x => x != t && t.IsAssignableFrom(x) && !x.IsAbstract && !x.ContainsGenericParameters).Take(2).ToArray();
                r = subs.Length == 1 ? subs[0] : t.IsAbstract || t.IsInterface ? null : t;
                _resolved[t] = r;
            }
            return r;
        }

        internal static Object Make(Type type, JObject json)
        {
            Object made = Build(type, json);
            if (made is ScriptableObject)
            {
                Lifecycle.Call(made, "Awake");
                Lifecycle.Call(made, "OnEnable");
            }
            return made;
        }

        private static Object Build(Type type, JObject json)
        {
            Engine.Dormant++;
            try
            {
                var building = new HashSet<Type> { type };
                if (typeof(ScriptableObject).IsAssignableFrom(type))
                {
                    var so = (ScriptableObject)Cloner.New(type);
                    so.name = type.Name;
                    Fill(so, null, building);
                    if (json != null)
                    {
                        Complete(so, json, null, null);
                    }
                    return so;
                }
                GameObject go = Child(type.Name, null);
                Component root = go.AddComponent(type);
                Fill(root, go, building);
                if (json != null)
                {
                    Complete(root, json, root, go);
                }
                return go;
            }
            finally
            {
                Engine.Dormant--;
            }
        }

        private static GameObject Child(string name, GameObject owner)
        {
            var go = new GameObject(name);
            go.AddComponent<RectTransform>();
            if (owner != null)
            {
                go.transform.SetParent(owner.transform, false);
            }
            return go;
        }

        // Fills the game's serialized fields that are still null.
        private static void Fill(object target, GameObject owner, HashSet<Type> building)
        {
            foreach (FieldInfo f in Cloner.SerializedFields(target.GetType()))
            {
                if (f.DeclaringType.Assembly != typeof(Object).Assembly && f.GetValue(target) == null)
                {
                    f.SetValue(target, Value(f.FieldType, f.Name, owner, building));
                }
            }
        }

        private static object Value(Type t, string name, GameObject owner, HashSet<Type> building)
        {
            if (t == typeof(string))
            {
                return "";
            }
            Type element = Cloner.ElementType(t);
            if (element != null)
            {
                return t.IsArray ? Array.CreateInstance(element, 0) : Activator.CreateInstance(t);
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                return Make(t, name, owner, building);
            }
            if (t.IsClass && !t.IsAbstract && Cloner.Serializable(t) && building.Add(t))
            {
                object plain = Cloner.New(t);
                Fill(plain, owner, building);
                building.Remove(t);
                return plain;
            }
            return null;
        }

        private static Object Make(Type t, string name, GameObject owner, HashSet<Type> building)
        {
            if (t == typeof(GameObject))
            {
                return Child(name, owner);
            }
            Type r = Resolve(t);
            if (r == null || !building.Add(r))
            {
                return null;
            }
            try
            {
                if (typeof(Component).IsAssignableFrom(r))
                {
                    GameObject child = Child(name, owner);
                    Component c = child.AddComponent(r);
                    Fill(c, child, building);
                    return c;
                }
                var asset = (Object)Cloner.New(r);
                asset.name = name;
                Fill(asset, owner, building);
                return asset;
            }
            finally
            {
                building.Remove(r);
            }
        }

        // Sets what the JSON names: fields and properties, "active", and a button's "onClick" method of the root component.
        private static void Complete(object target, JObject json, Component root, GameObject owner)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            foreach (JProperty p in json.Properties())
            {
                if (p.Name == "active")
                {
                    go.SetActive((bool)p.Value);
                    continue;
                }
                if (p.Name == "onClick" && p.Value.Type == JTokenType.String)
                {
                    (target as Button ?? go.GetComponent<Button>() ?? go.AddComponent<Button>()).onClick.AddPersistent(root, (string)p.Value);
                    continue;
                }
                MemberInfo m = Member(target.GetType(), p.Name);
                if (m == null)
                {
                    Debug.LogWarning("No member " + p.Name + " on " + target.GetType().Name);
                    continue;
                }
                Type type = m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType;
                object value;
                if (p.Value is JObject sub && !typeof(System.Collections.IDictionary).IsAssignableFrom(type))
                {
                    value = Get(m, target) ?? Value(type, p.Name, go ?? owner, new HashSet<Type>()) ?? Cloner.New(type);
                    Complete(value, sub, root, (value as GameObject ?? (value as Component)?.gameObject) ?? go ?? owner);
                }
                else
                {
                    value = Convert(p.Value, type, p.Name, go ?? owner, root);
                }
                Set(m, target, value);
            }
        }

        private static MemberInfo Member(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                MemberInfo m = (MemberInfo)t.GetField(name, Members) ?? t.GetProperty(name, Members);
                if (m != null && (m is FieldInfo || ((PropertyInfo)m).CanWrite))
                {
                    return m;
                }
            }
            return null;
        }

        private static object Get(MemberInfo m, object target)
        {
            return m is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)m).GetValue(target);
        }

        private static void Set(MemberInfo m, object target, object value)
        {
            if (m is FieldInfo f)
            {
                f.SetValue(target, value);
            }
            else
            {
                ((PropertyInfo)m).SetValue(target, value);
            }
        }

        private static object Convert(JToken v, Type t, string name, GameObject owner, Component root)
        {
            Type element = Cloner.ElementType(t);
            if (element != null)
            {
                var items = new List<object>();
                if (v.Type == JTokenType.Integer && typeof(Object).IsAssignableFrom(element))
                {
                    for (int i = 0; i < (int)v; i++)
                    {
                        items.Add(Make(element, name, owner, new HashSet<Type>()));
                    }
                }
                else
                {
                    foreach (JToken item in v)
                    {
                        object value = item;
                        if (item is JObject sub)
                        {
                            value = Value(element, name, owner, new HashSet<Type>()) ?? Cloner.New(element);
                            Complete(value, sub, root, (value as Component)?.gameObject ?? owner);
                        }
                        else
                        {
                            value = Convert(item, element, name, owner, root);
                        }
                        items.Add(value);
                    }
                }
                IList list = t.IsArray ? Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < items.Count; i++)
                {
                    if (t.IsArray)
                    {
                        list[i] = items[i];
                    }
                    else
                    {
                        list.Add(items[i]);
                    }
                }
                return list;
            }
            if (t == typeof(Color))
            {
                return ToColor(v);
            }
            if (typeof(Object).IsAssignableFrom(t) && v.Type == JTokenType.String)
            {
                return Make(t, (string)v, owner, new HashSet<Type>());
            }
            if (v is JArray parts && t.IsValueType)
            {
                // A vector or other struct as the list of its fields: [x, y, z].
                object value = Activator.CreateInstance(t);
                FieldInfo[] fields = t.GetFields(BindingFlags.Instance | BindingFlags.Public);
                for (int i = 0; i < parts.Count && i < fields.Length; i++)
                {
                    fields[i].SetValue(value, parts[i].ToObject(fields[i].FieldType));
                }
                return value;
            }
            return v.ToObject(t);
        }

        // "#RRGGBB", "#RRGGBBAA" or [r, g, b, a].
        private static Color ToColor(JToken v)
        {
            if (v is JArray a)
            {
                return new Color((float)a[0], (float)a[1], (float)a[2], a.Count > 3 ? (float)a[3] : 1f);
            }
            string s = ((string)v).TrimStart('#');
            float Part(int i) => i + 2 <= s.Length ? System.Convert.ToInt32(s.Substring(i, 2), 16) / 255f : 1f;
            return new Color(Part(0), Part(2), Part(4), Part(6));
        }
    }
}
