// Stand-in for the chat server: a message a test sends reaches every client connected at its address.
using System;
using System.Collections.Generic;

namespace Servers
{
    public static class ChatServer
    {
        public const string Address = "127.0.0.1";

        private static readonly List<Action<string, string>> _clients = new List<Action<string, string>>();

        /// <summary>
        /// Connects a client that receives each message as (sender, text); false for another address.
        /// </summary>
        public static bool Connect(string address, Action<string, string> onMessage)
        {
            if (address != Address)
            {
                return false;
            }
            _clients.Add(onMessage);
            return true;
        }

        public static void Send(string sender, string text)
        {
            foreach (var client in _clients.ToArray())
            {
                client(sender, text);
            }
        }

        public static void Reset()
        {
            _clients.Clear();
        }
    }
}
