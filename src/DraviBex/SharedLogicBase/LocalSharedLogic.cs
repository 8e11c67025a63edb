using System;
using System.Collections.Generic;
using System.IO;
using MessagePack;
using S;

namespace DraviBex.SharedLogicBase
{
    /// <summary>
    /// The player's logic over one profile: modules are created on first use from the states the
    /// profile holds, and Save writes every module's state back into the profile file.
    /// </summary>
    public class LocalSharedLogic : ISharedLogic
    {
        private readonly Dictionary<Type, object> _modules = new Dictionary<Type, object>();
        private readonly UserProfile _profile;
        private readonly string _path;

        public LocalSharedLogic(UserProfile profile, string path)
        {
            _profile = profile;
            _path = path;
        }

        public Guid PlayerId => _profile.PlayerId;

        public static LocalSharedLogic LoadOrCreate(string path)
        {
            if (File.Exists(path))
            {
                return new LocalSharedLogic(MessagePackSerializer.Deserialize<UserProfile>(File.ReadAllBytes(path)), path);
            }
            // A new profile is written at once, so its player id is kept even if no command runs.
            var logic = new LocalSharedLogic(new UserProfile { PlayerId = Guid.NewGuid(), ModulesDict = new Dictionary<string, byte[]>() }, path);
            logic.Save();
            return logic;
        }

        public T GetModule<T>() where T : class
        {
            return (T)GetModule(typeof(T));
        }

        public object GetModule(Type type)
        {
            object module;
            if (!_modules.TryGetValue(type, out module))
            {
                module = Activator.CreateInstance(type);
                byte[] state;
                if (module is Module stateful)
                {
                    if (_profile.ModulesDict.TryGetValue(type.Name, out state))
                    {
                        stateful.LoadState(state);
                    }
                    else
                    {
                        stateful.InitNewState();
                    }
                }
                _modules[type] = module;
            }
            return module;
        }

        public void Save()
        {
            foreach (var pair in _modules)
            {
                if (pair.Value is Module stateful)
                {
                    _profile.ModulesDict[pair.Key.Name] = stateful.SaveState();
                }
            }
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            File.WriteAllBytes(_path, MessagePackSerializer.Serialize(_profile));
        }
    }
}
