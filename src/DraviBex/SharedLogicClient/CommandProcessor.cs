/*
 * Runs serialized commands against shared-logic modules by reflection and saves the profile after
 * each one that succeeds. ExecuteCommand reads a CommandContainer, looks up its id in a table,
 * builds the arguments from the payload's fields, calls the method on the module resolved from the
 * DI container, then saves and notifies profile storage. The table is built once, on first lookup,
 * by scanning this assembly for concrete Module types and hashing each "Type_Method" name with
 * CommandId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using DraviBex.SharedLogicBase;
using DraviBex.UniversalSerializer;
using PlayerProfile.Sources;
using S;
using UnityDI;
using UnityEngine;
using Module = DraviBex.SharedLogicBase.Module;

namespace DraviBex.SharedLogicClient
{
    /// <summary>
    /// Runs a command against the module that owns it. A command's id is the CRC-32 of the UTF-16
    /// text "Module_Method", where Module is the module's type name or the name of one of its base
    /// types; its payload is S.Module_Method, whose fields are the method's arguments.
    /// </summary>
    public class CommandProcessor : MonoBehaviour
    {
        /// <summary>
        /// Shared by every instance and filled only once, on the first read of Commands; each value
        /// pairs the method with the name whose hash is its key.
        /// </summary>
        private static Dictionary<int, KeyValuePair<MethodInfo, string>> _commands;

        /// <summary>
        /// Raised with the message of a command that threw.
        /// </summary>
        public event Action<string> SharedLogicException;

        public T ExecuteCommand<T>(byte[] cmdBytes)
        {
            var container = Serializer.Deserialize<CommandContainer>(cmdBytes);
            KeyValuePair<MethodInfo, string> command;
            if (!Commands.TryGetValue(container.CommandId, out command))
            {
                // Nothing is invoked or saved for an unknown id.
                Debug.LogError("Unknown command: " + container.CommandId);
                return default(T);
            }
            var method = command.Key;
            var payloadType = typeof(CommandContainer).Assembly.GetType("S." + command.Value);
            var payload = Serializer.Deserialize(payloadType, container.CommandData);
            // Arguments are matched to parameters by name, so each parameter needs a payload field
            // of the same name.
            var args = method.GetParameters().Select(p => payloadType.GetField(p.Name).GetValue(payload)).ToArray();
            var logic = (LocalSharedLogic)ContainerHolder.Container.Resolve<ISharedLogic>();
            object result;
            try
            {
                // ReflectedType is the module type the method was found on, which selects the
                // module instance to call.
                result = method.Invoke(logic.GetModule(method.ReflectedType), args);
            }
            catch (TargetInvocationException e)
            {
                // A throwing command is not saved; the game is told and shows it.
                var error = e.InnerException ?? e;
                Debug.LogException(error);
                if (SharedLogicException != null)
                {
                    SharedLogicException(error.Message);
                }
                return default(T);
            }
            // Reached only when the call returned, so a thrown command leaves the profile unsaved.
            logic.Save();
            var storage = ContainerHolder.Container.Resolve<IProfileStorageCallback>();
            if (storage != null)
            {
                storage.OnProfileSaved();
            }
            // A null result, including a void method's, becomes default(T).
            return result == null ? default(T) : (T)result;
        }

        public static int CommandId(string name)
        {
            // Reflected CRC-32 with polynomial 0xEDB88320, started at all ones and complemented at
            // the end, over the UTF-16 little-endian bytes of the name.
            var crc = 0xFFFFFFFFu;
            foreach (var b in Encoding.Unicode.GetBytes(name))
            {
                crc ^= b;
                for (var i = 0; i < 8; i++)
                {
                    // 0u - (crc & 1u) is all ones when the low bit is set and zero otherwise, so
                    // the polynomial is XORed in only then, without a branch.
                    crc = (crc >> 1) ^ (0xEDB88320u & (0u - (crc & 1u)));
                }
            }
            return (int)~crc;
        }

        private static Dictionary<int, KeyValuePair<MethodInfo, string>> Commands
        {
            get
            {
                if (_commands != null)
                {
                    return _commands;
                }
                _commands = new Dictionary<int, KeyValuePair<MethodInfo, string>>();
                var modules = typeof(CommandProcessor).Assembly.GetTypes()
                    .Where(t => typeof(Module).IsAssignableFrom(t) && !t.IsAbstract);
                foreach (var module in modules)
                {
                    foreach (var method in module.GetMethods(BindingFlags.Public | BindingFlags.Instance))
                    {
                        // Registers the method under its module's name and each base name up to
                        // Module, stopping at a generic base.
                        for (var owner = module; !owner.IsGenericType && owner != typeof(Module); owner = owner.BaseType)
                        {
                            var name = owner.Name.Split('`')[0] + "_" + method.Name;
                            var id = CommandId(name);
                            KeyValuePair<MethodInfo, string> known;
                            // A subclass wins over its base where both are modules.
                            if (!_commands.TryGetValue(id, out known) || known.Key.ReflectedType.IsAssignableFrom(module))
                            {
                                // For concrete B deriving from concrete A, "A_M" maps to B's
                                // method whichever is scanned first: A's entry is replaced by B's,
                                // and B's is kept over A's.
                                _commands[id] = new KeyValuePair<MethodInfo, string>(method, name);
                            }
                        }
                    }
                }
                return _commands;
            }
        }
    }
}
