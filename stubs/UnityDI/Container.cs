// Stand-in for the UnityDI package's container.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityDI
{
    public class Container
    {
        private readonly Dictionary<Type, Func<object>> _factories = new Dictionary<Type, Func<object>>();

        public bool IgnoreResolveErrors { get; set; }

        public void RegisterCustom<T>(Func<T> factory)
        {
            _factories[typeof(T)] = () => factory();
        }

        public void RegisterInstance<T>(T instance)
        {
            _factories[typeof(T)] = () => instance;
        }

        public void RegisterSingleton<T>() where T : class, new()
        {
            RegisterSingleton<T, T>();
        }

        public void RegisterSingleton<TBase, TImpl>() where TImpl : class, TBase, new()
        {
            TImpl instance = null;
            _factories[typeof(TBase)] = () =>
            {
                if (instance == null)
                {
                    instance = new TImpl();
                    BuildUp(instance);
                }
                return instance;
            };
        }

        /// <summary>
        /// The scene's object of the type (or a subtype) where one exists; otherwise a new object
        /// holding the component, kept across scene loads when persistent.
        /// </summary>
        public void RegisterUnitySingleton<T>(string name = null, bool persistent = true) where T : Component
        {
            T instance = null;
            _factories[typeof(T)] = () =>
            {
                if (instance == null)
                {
                    instance = Object.FindObjectOfType<T>();
                }
                if (instance == null)
                {
                    var gameObject = new GameObject(name ?? typeof(T).Name);
                    if (persistent)
                    {
                        Object.DontDestroyOnLoad(gameObject);
                    }
                    instance = gameObject.AddComponent<T>();
                }
                return instance;
            };
        }

        public void RegisterUnityScriptableObject<T>() where T : ScriptableObject
        {
            T instance = null;
            _factories[typeof(T)] = () => instance ?? (instance = Resources.Load<T>(typeof(T).Name));
        }

        /// <summary>
        /// Registrations are kept by type alone, so the name picks nothing.
        /// </summary>
        public T Resolve<T>(string name = null)
        {
            return (T)Resolve(typeof(T));
        }

        public object Resolve(Type type)
        {
            Func<object> factory;
            if (!_factories.TryGetValue(type, out factory))
            {
                if (IgnoreResolveErrors)
                {
                    return null;
                }
                throw new InvalidOperationException("Type is not registered: " + type.Name);
            }
            if (!IgnoreResolveErrors)
            {
                return factory();
            }
            try
            {
                return factory();
            }
            catch (Exception e)
            {
                Debug.LogWarning("Cannot resolve " + type.Name + ": " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Fills the [Dependency] and [Inject] fields of the object, the ones declared on its base types too.
        /// </summary>
        public void BuildUp(object target)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsDefined(typeof(DependencyAttribute), false) || field.IsDefined(typeof(InjectAttribute), false))
                    {
                        field.SetValue(target, Resolve(field.FieldType));
                    }
                }
            }
        }

        public void BuildUp<T>(T target)
        {
            BuildUp((object)target);
        }
    }
}
