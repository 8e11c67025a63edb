// Stand-in for the chat server: on 127.0.0.1, at the port it is started on, it passes each channel message, timed and signed with its sender's name, to every client in the channel.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Lidgren.Network;

namespace Servers
{
    /// <summary>
    /// A client's first message names it and its channel: (name, channel). Then it sends
    /// (1, id, channel, text) and hears (2, id, 1 if passed on else 0). Clients hear
    /// (1, channel, sender, text, UTC ticks), bans (3, name, reason, seconds) and warnings
    /// (4, channel, reason). Each call returns once every client has taken what it was sent.
    /// </summary>
    public static class ChatServer
    {
        public const string Address = "127.0.0.1";

        private const byte ChatMessage = 1;
        private const byte SendResult = 2;
        private const byte BanGranted = 3;
        private const byte BanWarning = 4;

        private class Client
        {
            public NetConnection Connection;
            public string Name;
            public string Channel;
        }

        private static readonly object _lock = new object();
        private static readonly object _relayLock = new object();
        private static readonly List<Client> _clients = new List<Client>();
        private static readonly Dictionary<string, DateTime> _bans = new Dictionary<string, DateTime>();
        private static Socket _listener;
        private static int _port;

        /// <summary>
        /// Listens at the port; a server running at another port stops first.
        /// </summary>
        public static void Start(int port)
        {
            lock (_lock)
            {
                if (_listener != null && _port == port)
                {
                    return;
                }
            }
            Stop();
            var listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            listener.Bind(new IPEndPoint(IPAddress.Loopback, port));
            listener.Listen(16);
            lock (_lock)
            {
                _listener = listener;
                _port = port;
            }
            new Thread(() => Accept(listener)) { IsBackground = true, Name = "Chat server" }.Start();
        }

        /// <summary>
        /// Stops listening and disconnects every client.
        /// </summary>
        public static void Stop()
        {
            Socket listener;
            Client[] clients;
            lock (_lock)
            {
                listener = _listener;
                _listener = null;
                clients = _clients.ToArray();
                _clients.Clear();
            }
            if (listener != null)
            {
                listener.Close();
            }
            foreach (var client in clients)
            {
                client.Connection.Disconnect("Server stopped");
            }
        }

        /// <summary>
        /// Stops the server and lifts the bans.
        /// </summary>
        public static void Reset()
        {
            Stop();
            lock (_lock)
            {
                _bans.Clear();
            }
        }

        /// <summary>
        /// A message from the sender to every client, whatever its channel.
        /// </summary>
        public static void Send(string sender, string text)
        {
            Relay(null, sender, text);
        }

        /// <summary>
        /// Bars the name from sending for the seconds and tells every client.
        /// </summary>
        public static void Ban(string name, object reason, int seconds)
        {
            lock (_lock)
            {
                _bans[name] = DateTime.UtcNow.AddSeconds(seconds);
            }
            var message = new NetOutgoingMessage();
            message.Write(BanGranted);
            message.Write(name);
            message.Write(reason.ToString());
            message.Write(seconds);
            foreach (var client in Clients(c => true))
            {
                client.Connection.Send(message.Data);
            }
        }

        /// <summary>
        /// Warns the clients of the name, in their channel.
        /// </summary>
        public static void Warn(string name, object reason)
        {
            foreach (var client in Clients(c => c.Name == name))
            {
                var message = new NetOutgoingMessage();
                message.Write(BanWarning);
                message.Write(client.Channel);
                message.Write(reason.ToString());
                client.Connection.Send(message.Data);
            }
        }

        private static void Accept(Socket listener)
        {
            while (true)
            {
                Socket socket;
                try
                {
                    socket = listener.Accept();
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
                {
                    return;
                }
                var client = new Client { Connection = new NetConnection(socket, true) };
                client.Connection.Received = (connection, data, taken) => Receive(client, data, taken);
                client.Connection.Closed = (connection, reason) =>
                {
                    lock (_lock)
                    {
                        _clients.Remove(client);
                    }
                };
                client.Connection.StartReading();
            }
        }

        private static void Receive(Client client, byte[] data, Action taken)
        {
            var message = new NetIncomingMessage(NetIncomingMessageType.Data, data);
            if (client.Name == null)
            {
                client.Name = message.ReadString();
                client.Channel = message.ReadString();
                bool open;
                lock (_lock)
                {
                    open = _listener != null;
                    if (open)
                    {
                        _clients.Add(client);
                    }
                }
                taken();
                if (!open)
                {
                    Task.Run(() => client.Connection.Disconnect("Server stopped"));
                }
                return;
            }
            // Passing a message on waits for every client to take it, the sender too, whose
            // frames this thread reads: it runs elsewhere.
            Task.Run(() =>
            {
                if (message.ReadByte() == ChatMessage)
                {
                    var id = message.ReadInt32();
                    var channel = message.ReadString();
                    var text = message.ReadString();
                    var passed = !IsBanned(client.Name);
                    if (passed)
                    {
                        Relay(channel, client.Name, text);
                    }
                    var result = new NetOutgoingMessage();
                    result.Write(SendResult);
                    result.Write(id);
                    result.Write((byte)(passed ? 1 : 0));
                    client.Connection.Send(result.Data);
                }
                taken();
            });
        }

        private static bool IsBanned(string name)
        {
            lock (_lock)
            {
                DateTime until;
                return _bans.TryGetValue(name, out until) && until > DateTime.UtcNow;
            }
        }

        private static void Relay(string channel, string sender, string text)
        {
            lock (_relayLock)
            {
                var time = DateTime.UtcNow.Ticks;
                foreach (var client in Clients(c => channel == null || c.Channel == channel))
                {
                    var message = new NetOutgoingMessage();
                    message.Write(ChatMessage);
                    message.Write(client.Channel);
                    message.Write(sender);
                    message.Write(text);
                    message.Write(time);
                    client.Connection.Send(message.Data);
                }
            }
        }

        private static Client[] Clients(Func<Client, bool> match)
        {
            lock (_lock)
            {
                return _clients.Where(match).ToArray();
            }
        }
    }
}
