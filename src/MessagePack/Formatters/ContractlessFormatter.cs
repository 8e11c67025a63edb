using MessagePack.Resolvers;

namespace MessagePack.Formatters
{
    /// <summary>
    /// Writes T the way the contractless resolver does (public members as a map, enums as their
    /// underlying value); members are formatted through the resolver passed in.
    /// </summary>
    public class ContractlessFormatter<T> : IMessagePackFormatter<T>
    {
        private static readonly IMessagePackFormatter<T> Inner = ContractlessStandardResolver.Instance.GetFormatter<T>();

        public int Serialize(ref byte[] bytes, int offset, T value, IFormatterResolver formatterResolver)
        {
            return Inner.Serialize(ref bytes, offset, value, formatterResolver);
        }

        public T Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        {
            return Inner.Deserialize(bytes, offset, formatterResolver, out readSize);
        }
    }
}
