/*
 * Wraps MessagePack's non-generic calls so all three methods format with the one static Resolver,
 * read at each call, so changing it affects only later calls.
 */
using System;
using MessagePack;

namespace DraviBex.UniversalSerializer
{
    /// <summary>
    /// Serializes commands and their payloads. Usable once TaskSetupSerialization has set the
    /// resolver.
    /// </summary>
    public static class Serializer
    {
        public static IFormatterResolver Resolver { get; set; }

        public static byte[] Serialize(object value)
        {
            // The runtime type picks the formatter, not the static type; a null value throws here
            // at GetType.
            return MessagePackSerializer.NonGeneric.Serialize(value.GetType(), value, Resolver);
        }

        public static T Deserialize<T>(byte[] bytes)
        {
            // Goes through the Type overload and casts, so the same resolver applies.
            return (T)Deserialize(typeof(T), bytes);
        }

        public static object Deserialize(Type type, byte[] bytes)
        {
            return MessagePackSerializer.NonGeneric.Deserialize(type, bytes, Resolver);
        }
    }
}
