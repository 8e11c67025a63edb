/*
 * Creates an object that survives scene loads, either from a prefab in Resources or as a new
 * GameObject carrying a component of the given type, then completes the task.
 */
using DraviBex.TaskQueueLib;
using System;
using UnityEngine;

namespace Submarines
{
    public class TaskCreateImmortal : Task
    {
        private readonly Type _typeToInstantiate;
        private readonly bool _isLoadFromResources;

        public TaskCreateImmortal(Type typeToInstantiate, bool loadFromResources = false)
        {
            _typeToInstantiate = typeToInstantiate;
            _isLoadFromResources = loadFromResources;
        }

        public override void Run()
        {
            GameObject obj = null;

            if (_isLoadFromResources)
            {
                // The prefab is found by the type's short name under Singleton/, and a missing
                // asset fails the task without creating anything.
                var resource = Resources.Load("Singleton/" + _typeToInstantiate.Name);

                if (resource == null)
                {
                    OnFailed(this, new Exception("Cannot find singleton: " + _typeToInstantiate.Name));
                    return;
                }

                obj = (GameObject)GameObject.Instantiate(resource);
            }
            else
            {
                obj = new GameObject(_typeToInstantiate.FullName);
                obj.AddComponent(_typeToInstantiate);
            }

            UnityEngine.Object.DontDestroyOnLoad(obj);

            OnComplete(this);
        }
    }
}
