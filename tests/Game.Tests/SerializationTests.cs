/*
 * Checks that the generated MessagePack formatters round-trip their types. The first test reads
 * the private lookup table of the generated helper and builds one sample per key type with Fill.
 * It passes each sample through RoundTrip, which serializes, deserializes and serializes again,
 * then compares sizes and bytes. Failures are collected for all types, so one bad type does not
 * hide the others. A second test sends a command through the default resolver nested inside a
 * CommandContainer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MessagePack;
using MessagePack.Resolvers;
using PlanetCommanderPlugin.DataTypes;
using S;
using Xunit;

namespace Game.Tests
{
    public class SerializationTests
    {
        [Fact]
        public void EveryTableTypeRoundTrips()
        {
            MessagePackInitializer.Initialize();
            // The generated helper and its static lookup field are private, so they are reached
            // through reflection. The dictionary's keys are the types the resolver handles.
            var helper = typeof(GeneratedResolverPlugins).Assembly.GetType("MessagePack.Resolvers.GeneratedResolverPluginsGetFormatterHelper");
            var lookup = (IDictionary)helper.GetField("lookup", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var roundTrip = typeof(SerializationTests).GetMethod(nameof(RoundTrip), BindingFlags.NonPublic | BindingFlags.Static);
            var failed = new List<string>();
            foreach (Type type in lookup.Keys)
            {
                try
                {
                    // RoundTrip is generic, so it is closed over each runtime type. Invoke wraps
                    // any exception, which is why the inner message is recorded.
                    roundTrip.MakeGenericMethod(type).Invoke(null, new[] { Fill(type, 0) });
                }
                catch (TargetInvocationException e)
                {
                    failed.Add(type + ": " + e.InnerException.Message);
                }
            }
            Assert.Empty(failed);
            // The type count is pinned, so adding or removing a formatted type fails until this
            // number is updated.
            Assert.Equal(350, lookup.Count);

            // Byte equality alone would pass a field that is written on neither side, so one type
            // is also checked field by field.
            var match = RoundTrip(new FinishMatch { Team0Score = 3, Team1Score = 5, BattleEndType = "Time" });
            Assert.Equal(new object[] { 3, 5, "Time" }, new object[] { match.Team0Score, match.Team1Score, match.BattleEndType });
        }

        [Fact]
        public void CommandContainerRoundTripsThroughDefaultResolver()
        {
            MessagePackInitializer.Initialize();
            // Initialize is called twice to show that repeating it does no harm.
            MessagePackInitializer.Initialize();
            var payload = MessagePackSerializer.Serialize(new AchievementsModule_EquipAchievement { achievementId = "a", slot = 2 });
            var bytes = MessagePackSerializer.Serialize(new CommandContainer { CommandId = 1087528472, CommandData = payload });
            var container = MessagePackSerializer.Deserialize<CommandContainer>(bytes);
            var command = MessagePackSerializer.Deserialize<AchievementsModule_EquipAchievement>(container.CommandData);
            Assert.Equal(1087528472, container.CommandId);
            Assert.Equal("a", command.achievementId);
            Assert.Equal(2, command.slot);
        }

        private static T RoundTrip<T>(T value)
        {
            var formatter = GeneratedResolverPlugins.Instance.GetFormatter<T>();
            Assert.NotNull(formatter);
            var resolver = MessagePackSerializer.DefaultResolver;
            // Serialize takes the buffer by ref and can swap in a larger array, so the buffers
            // start small and only the first size bytes are compared.
            var bytes = new byte[16];
            var size = formatter.Serialize(ref bytes, 0, value, resolver);
            int read;
            var copy = formatter.Deserialize(bytes, 0, resolver, out read);
            var again = new byte[16];
            var againSize = formatter.Serialize(ref again, 0, copy, resolver);
            // The deserializer must consume exactly as many bytes as were written. The copy must
            // reserialize to identical bytes.
            Assert.Equal(size, read);
            Assert.Equal(bytes.Take(size), again.Take(againSize));
            return copy;
        }

        /// <summary>
        /// A non-default value of the type: simple fields set, one element in each collection.
        /// </summary>
        private static object Fill(Type type, int depth)
        {
            // Strings become "x", bool becomes true, enums take the value 1 and other primitives
            // take 7 converted to their type. For example, a long gets 7L.
            if (type == typeof(string)) return "x";
            if (type == typeof(bool)) return true;
            if (type.IsEnum) return Enum.ToObject(type, 1);
            if (type.IsPrimitive) return Convert.ChangeType(7, type);
            if (type.IsArray)
            {
                var array = Array.CreateInstance(type.GetElementType(), 1);
                array.SetValue(Fill(type.GetElementType(), depth), 0);
                return array;
            }
            var args = type.IsGenericType ? type.GetGenericArguments() : Type.EmptyTypes;
            // Value types are built by passing filled values for their generic arguments to a
            // constructor. A KeyValuePair<string,int>, for instance, becomes ("x", 7).
            if (type.IsValueType) return Activator.CreateInstance(type, args.Select(a => Fill(a, depth)).ToArray());
            var value = Activator.CreateInstance(type);
            // Lists receive one filled element and dictionaries one filled pair. Any other object
            // gets its public fields filled only while depth < 3, which stops self-referencing
            // types from recursing forever.
            if (value is IList list) list.Add(Fill(args[0], depth));
            else if (value is IDictionary dictionary) dictionary.Add(Fill(args[0], depth), Fill(args[1], depth));
            else if (depth < 3)
            {
                foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    field.SetValue(value, Fill(field.FieldType, depth + 1));
                }
            }
            return value;
        }
    }
}
