using System;

namespace DraviBex.SharedLogicBase
{
    /// <summary>
    /// A module's notification; handlers run in the order they subscribed.
    /// </summary>
    public class ModuleEvent<T>
    {
        private Action<T> _handlers = delegate { };

        public void Subscribe(Action<T> handler)
        {
            _handlers += handler;
        }

        public void Unsubscribe(Action<T> handler)
        {
            _handlers -= handler;
        }

        public void Invoke(T value)
        {
            _handlers(value);
        }
    }
}
