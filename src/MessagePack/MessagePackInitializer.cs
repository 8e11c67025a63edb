using MessagePack.Resolvers;

namespace MessagePack
{
    public static class MessagePackInitializer
    {
        private static readonly object Gate = new object();
        private static bool _initialized;

        /// <summary>
        /// Makes the generated formatters the default, falling back to the standard contractless
        /// ones. Later calls do nothing.
        /// </summary>
        public static void Initialize()
        {
            lock (Gate)
            {
                if (!_initialized)
                {
                    CompositeResolver.RegisterAndSetAsDefault(GeneratedResolverPlugins.Instance, ContractlessStandardResolver.Instance);
                    _initialized = true;
                }
            }
        }
    }
}
