/*
 * Answers each type's formatter by asking GeneratedResolverPluginsGetFormatterHelper once per type
 * and keeping the result in a generic static class.
 */
using MessagePack.Formatters;

namespace MessagePack.Resolvers
{
    public class GeneratedResolverPlugins : IFormatterResolver
    {
        public static readonly IFormatterResolver Instance = new GeneratedResolverPlugins();

        public IMessagePackFormatter<T> GetFormatter<T>()
        {
            return FormatterCache<T>.Formatter;
        }

        private static class FormatterCache<T>
        {
            /// <summary>
            /// A null from the helper casts to null, letting the composite resolver try the next
            /// one.
            /// </summary>
            public static readonly IMessagePackFormatter<T> Formatter = (IMessagePackFormatter<T>)GeneratedResolverPluginsGetFormatterHelper.GetFormatter(typeof(T));
        }
    }
}
