/*
 * Three event holders, for zero, one or two arguments, each wrapping a multicast delegate. Every
 * delegate starts as an empty handler, so Invoke never fails for lack of subscribers. An exception
 * thrown by one handler stops the handlers after it. Unsubscribe removes the last registration of
 * that handler, and does nothing for a handler never subscribed.
 */
using System;

namespace DraviBex.SharedLogicBase
{
    /// <summary>
    /// A module's notification; handlers run in the order they subscribed.
    /// </summary>
    public class ModuleEvent
    {
        /// <summary>
        /// The empty starting delegate is never unsubscribed, so _handlers stays non-null even
        /// after every real handler leaves.
        /// </summary>
        private Action _handlers = delegate { };

        public void Subscribe(Action handler)
        {
            // Subscribing the same handler twice makes it run twice on each Invoke.
            _handlers += handler;
        }

        public void Unsubscribe(Action handler)
        {
            _handlers -= handler;
        }

        public void Invoke()
        {
            _handlers();
        }
    }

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

    public class ModuleEvent<T1, T2>
    {
        private Action<T1, T2> _handlers = delegate { };

        public void Subscribe(Action<T1, T2> handler)
        {
            _handlers += handler;
        }

        public void Unsubscribe(Action<T1, T2> handler)
        {
            _handlers -= handler;
        }

        public void Invoke(T1 first, T2 second)
        {
            _handlers(first, second);
        }
    }
}
