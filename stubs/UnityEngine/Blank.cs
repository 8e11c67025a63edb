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
                    Fill(so, null, building, null);
                    if (json != null)
                    {
                        Complete(so, json, null, null);
                    }
                    return so;
                }
                GameObject go = Child(type.Name, null);
                Component root = go.AddComponent(type);
                // The root's "components" are on its object before any field is filled, so that the fields of that
                // object's components can point at each other.
                List<Component> beside = json?["components"] is JArray names ? Add(go, names) : new List<Component>();
                Fill(root, go, building, root);
                foreach (Component c in beside)
                {
                    Fill(c, go, Building(root, c.GetType()), root);
                }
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

        // The types being built, so that no blank holds itself: the root's type and those of the objects above.
        private static HashSet<Type> Building(Component root, params Type[] more)
        {
            var building = new HashSet<Type>(more);
            if (root != null)
            {
                building.Add(root.GetType());
            }
            return building;
        }

        // Fills the game's serialized fields that are still null.
        // A field of a type that the component requires on its own object holds that object's component.
        private static void Fill(object target, GameObject owner, HashSet<Type> building, Component root)
        {
            foreach (FieldInfo f in Cloner.SerializedFields(target.GetType()))
            {
                if (f.DeclaringType.Assembly != typeof(Object).Assembly && f.GetValue(target) == null)
                {
                    bool required = owner != null && target is Component && target.GetType().GetCustomAttributes<RequireComponent>(true).Any(a => a.Types.Contains(f.FieldType));
                    f.SetValue(target, required ? owner.GetComponent(f.FieldType) : Value(f.FieldType, f.Name, owner, building, root));
                }
            }
        }

        private static object Value(Type t, string name, GameObject owner, HashSet<Type> building, Component root)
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
                return Make(t, name, owner, building, root);
            }
            if (t.IsClass && !t.IsAbstract && Cloner.Serializable(t) && building.Add(t))
            {
                object plain = Cloner.New(t);
                Fill(plain, owner, building, root);
                building.Remove(t);
                return plain;
            }
            return null;
        }

        // A blank of the type on a child object named after the field; a field of a type being built holds the root
        // where the root is of that type (an item pointing back at its panel), else null. On the root's object, a field
        // of a type that the object holds points at that component (a ship's parts at each other).
        private static Object Make(Type t, string name, GameObject owner, HashSet<Type> building, Component root)
        {
            if (t == typeof(GameObject))
            {
                return Child(name, owner);
            }
            if (root != null && owner == root.gameObject && typeof(Component).IsAssignableFrom(t) && !typeof(Transform).IsAssignableFrom(t))
            {
                Component held = owner.GetComponent(t);
                if (held != null)
                {
                    return held;
                }
            }
            Type r = Resolve(t);
            if (r != null && building.Contains(r))
            {
                return t.IsInstanceOfType(root) ? root : null;
            }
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
                    Fill(c, child, building, root);
                    // A blank of a type with its own prefab data is completed from it, as a nested prefab.
                    string json = System.IO.Path.Combine(Resources.Root, r.Name + ".json");
                    if (System.IO.File.Exists(json))
                    {
                        Complete(c, JObject.Parse(System.IO.File.ReadAllText(json)), root, child);
                    }
                    return c;
                }
                var asset = (Object)Cloner.New(r);
                asset.name = name;
                Fill(asset, owner, building, root);
                return asset;
            }
            finally
            {
                building.Remove(r);
            }
        }

        // Sets what the JSON names, in its order: "active"; "components" to add beside the object's own; a button's
        // "onClick" method of the root component; fields and properties of the object, or else of the other components on
        // its object; else a child object of that name, completed the same way.
        private static void Complete(object target, JObject json, Component root, GameObject owner)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            foreach (JProperty p in json.Properties())
            {
                if (p.Name == "$type")
                {
                    continue;
                }
                if (p.Name == "active" && go != null)
                {
                    go.SetActive((bool)p.Value);
                    continue;
                }
                if (p.Name == "components" && go != null && p.Value is JArray names)
                {
                    AddComponents(go, names, root);
                    continue;
                }
                if (p.Name == "onClick" && go != null && p.Value.Type == JTokenType.String)
                {
                    Wire(target as Button ?? go.GetComponent<Button>() ?? go.AddComponent<Button>(), (string)p.Value, root);
                    continue;
                }
                object holder = target;
                MemberInfo m = Member(target.GetType(), p.Name);
                if (m == null && go != null)
                {
                    foreach (Component c in go.Components())
                    {
                        if (c != target && (m = Member(c.GetType(), p.Name)) != null)
                        {
                            holder = c;
                            break;
                        }
                    }
                }
                if (m == null)
                {
                    if (go != null && p.Value is JObject childJson)
                    {
                        GameObject child = go.transform.Find(p.Name)?.gameObject ?? Child(p.Name, go);
                        Complete(child, childJson, root, child);
                    }
                    else
                    {
                        Debug.LogWarning("No member " + p.Name + " on " + target.GetType().Name);
                    }
                    continue;
                }
                Type type = m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType;
                GameObject at = (holder as Component)?.gameObject ?? owner;
                object value;
                if (p.Value is JObject sub && !typeof(IDictionary).IsAssignableFrom(type))
                {
                    value = Completed(type, Get(m, holder), sub, p.Name, at, root);
                }
                else
                {
                    value = Convert(p.Value, type, p.Name, at, root);
                }
                Set(m, holder, value);
            }
        }

        // "components": ["<Type>", ...]: components by simple name from the game or the stand-ins, each filled like a
        // blank; a type the object already has is not added twice.
        private static void AddComponents(GameObject go, JArray names, Component root)
        {
            foreach (Component added in Add(go, names))
            {
                Fill(added, go, Building(root, added.GetType()), root);
            }
        }

        // The components named that the object does not have yet, added unfilled.
        private static List<Component> Add(GameObject go, JArray names)
        {
            var added = new List<Component>();
            foreach (JToken name in names)
            {
                Type t = ComponentNamed((string)name);
                if (t == null)
                {
                    Debug.LogWarning("No component type " + name);
                    continue;
                }
                if (go._components.Any(c => c.GetType() == t))
                {
                    continue;
                }
                Component c = go.AddComponent(t);
                if (c != null)
                {
                    added.Add(c);
                }
            }
            return added;
        }

        // The button calls the method of that name of the nearest component above it that has one, else of the root
        // component: without parameters, or with one that gets the button's own component of that type (see
        // PersistentCall).
        private static void Wire(Button button, string method, Component root)
        {
            for (Transform t = button.transform.parent; t != null; t = t.parent)
            {
                Component owner = t.gameObject.GetComponents<MonoBehaviour>().FirstOrDefault(c => (Lifecycle.Find(c.GetType(), method) ?? Lifecycle.Find(c.GetType(), method, 1)) != null);
                if (owner != null)
                {
                    root = owner;
                    break;
                }
            }
            if (root == null || (Lifecycle.Find(root.GetType(), method) ?? Lifecycle.Find(root.GetType(), method, 1)) == null)
            {
                Debug.LogWarning("No method " + method + " on " + (root == null ? "an asset" : root.GetType().Name));
                return;
            }
            button.onClick.AddPersistent(root, method, button);
        }

        // The value of a "{ ... }" for a field: { "prefab": "<Name>" } gives the blank prefab of that name; else the object
        // there (or one of the type that "$type" names), completed by the keys.
        private static object Completed(Type type, object current, JObject sub, string name, GameObject owner, Component root)
        {
            if (sub["prefab"] is JValue path && path.Type == JTokenType.String && typeof(Object).IsAssignableFrom(type) && Member(type, "prefab") == null)
            {
                if (sub.Count > 1)
                {
                    Debug.LogWarning("Only the prefab is taken for " + name);
                }
                Object prefab = Resources.Load((string)path, type);
                if (prefab == null)
                {
                    Debug.LogWarning("No prefab " + path + " of type " + type.Name + " for " + name);
                }
                Discard(current, owner);
                return prefab;
            }
            if (sub["$type"] is JValue typeName)
            {
                Type chosen = TypeNamed((string)typeName, type);
                if (chosen == null)
                {
                    Debug.LogWarning("No type " + typeName + " for " + name);
                }
                else if (!chosen.IsInstanceOfType(current))
                {
                    Discard(current, owner);
                    current = null;
                    type = chosen;
                }
            }
            object value = current ?? Value(type, name, owner, Building(root), root) ?? (type.IsAbstract || type.IsInterface ? null : Cloner.New(type));
            if (value == null)
            {
                Debug.LogWarning("No blank of " + type.Name + " for " + name);
                return null;
            }
            Complete(value, sub, root, (value as GameObject ?? (value as Component)?.gameObject) ?? owner);
            return value;
        }

        // Drops the blank that a field held before "$type" chose another type for it, or a prefab took its place.
        private static void Discard(object blank, GameObject owner)
        {
            GameObject go = blank as GameObject ?? (blank as Component)?.gameObject;
            if (go != null && go._template && owner != null && go.transform.parent == owner.transform)
            {
                Engine.Destroy(go);
            }
        }

        private static readonly Dictionary<(string, Type), Type> _typed = new Dictionary<(string, Type), Type>();

        // The concrete type of that simple name that a field of the given type can hold.
        private static Type TypeNamed(string name, Type of)
        {
            if (!_typed.TryGetValue((name, of), out Type found))
            {
                found = AllTypes().FirstOrDefault(x => x.Name == name && of.IsAssignableFrom(x) && !x.IsAbstract && !x.IsInterface);
                _typed[(name, of)] = found;
            }
            return found;
        }

        // The component type of that simple name itself (the game's one subclass where it is abstract).
        private static Type ComponentNamed(string name)
        {
            Type t = TypeNamed(name, typeof(Component));
            if (t == null)
            {
                Type a = AllTypes().FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
                t = a == null ? null : Resolve(a);
            }
            return t;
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
                if (v.Type == JTokenType.Integer && !element.IsValueType && element != typeof(string))
                {
                    // A count of blanks.
                    for (int i = 0; i < (int)v; i++)
                    {
                        items.Add(Value(element, name, owner, Building(root), root) ?? (element.IsAbstract || element.IsInterface ? null : Cloner.New(element)));
                    }
                }
                else
                {
                    foreach (JToken item in v)
                    {
                        items.Add(item is JObject sub ? Completed(element, null, sub, name, owner, root) : Convert(item, element, name, owner, root));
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
                return Make(t, (string)v, owner, Building(root), root);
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
            if (typeof(IDictionary).IsAssignableFrom(t) && t.IsGenericType && v.Type != JTokenType.Null)
            {
                // A dictionary: { "<key>": value } where keys read from their text, else [[key, value], ...]; a value is
                // completed as a field's is ("$type" for an object-typed one).
                Type[] types = t.GetGenericArguments();
                var dictionary = (IDictionary)Activator.CreateInstance(t);
                IEnumerable<(JToken, JToken)> entries = v is JObject map
                    ? map.Properties().Select(e => ((JToken)new JValue(e.Name), e.Value))
                    : v.Select(e => (e[0], e[1]));
                foreach ((JToken key, JToken item) in entries)
                {
                    dictionary[Convert(key, types[0], name, owner, root)] = item is JObject sub
                        ? Completed(types[1], null, sub, name, owner, root)
                        : Convert(item, types[1], name, owner, root);
                }
                return dictionary;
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
