// Stands in for Lidgren's client: it connects to a server on the loopback address over TCP; what arrives waits in a queue for ReadMessage.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Lidgren.Network
{
    public enum NetConnectionStatus : byte
    {
        None,
        Connected,
        Disconnected
    }

    public enum NetIncomingMessageType
    {
        StatusChanged,
        Data
    }

    public enum NetDeliveryMethod
    {
        ReliableOrdered
    }

    public enum NetSendResult
    {
        FailedNotConnected,
        Sent,
        Dropped
    }

    public class NetPeerConfiguration
    {
        /// <summary>
        /// The app identifier is ignored in this stub, whereas Lidgren puts it in the handshake and
        /// refuses a peer whose identifier differs.
        /// </summary>
        public NetPeerConfiguration(string appIdentifier)
        {
        }
    }

    public class NetOutgoingMessage
    {
        private readonly MemoryStream _data = new MemoryStream();
        private readonly BinaryWriter _writer;

        internal NetOutgoingMessage()
        {
            _writer = new BinaryWriter(_data);
        }

        internal byte[] Data
        {
            get { return _data.ToArray(); }
        }

        public void Write(byte source)
        {
            _writer.Write(source);
        }

        public void Write(int source)
        {
            _writer.Write(source);
        }

        public void Write(long source)
        {
            _writer.Write(source);
        }

        public void Write(string source)
        {
            _writer.Write(source ?? "");
        }
    }

    public class NetIncomingMessage
    {
        private readonly BinaryReader _reader;

        internal NetIncomingMessage(NetIncomingMessageType type, byte[] data)
        {
            MessageType = type;
            _reader = new BinaryReader(new MemoryStream(data));
        }

        // A status change carries the new status as a byte and the reason as a string.
        internal static NetIncomingMessage Status(NetConnectionStatus status, string reason)
        {
            var message = new NetOutgoingMessage();
            message.Write((byte)status);
            message.Write(reason);
            return new NetIncomingMessage(NetIncomingMessageType.StatusChanged, message.Data);
        }

        public NetIncomingMessageType MessageType { get; private set; }

        public byte ReadByte()
        {
            return _reader.ReadByte();
        }

        public int ReadInt32()
        {
            return _reader.ReadInt32();
        }

        public long ReadInt64()
        {
            return _reader.ReadInt64();
        }

        public string ReadString()
        {
            return _reader.ReadString();
        }
    }

    public class NetClient
    {
        private readonly ConcurrentQueue<NetIncomingMessage> _incoming = new ConcurrentQueue<NetIncomingMessage>();
        private NetConnection _connection;

        public NetClient(NetPeerConfiguration configuration)
        {
        }

        public NetConnectionStatus ConnectionStatus
        {
            get { return _connection == null ? NetConnectionStatus.None : _connection.Status; }
        }

        public NetOutgoingMessage CreateMessage()
        {
            return new NetOutgoingMessage();
        }

        /// <summary>
        /// Connects at once and hands the server the hail message; a status change reports the
        /// outcome. Only loopback addresses are reached.
        /// </summary>
        public NetConnection Connect(string host, int port, NetOutgoingMessage hailMessage)
        {
            if (ConnectionStatus == NetConnectionStatus.Connected)
            {
                throw new InvalidOperationException("Connect() called while already connected");
            }
            IPAddress address;
            if (!IPAddress.TryParse(host, out address) || !IPAddress.IsLoopback(address))
            {
                _incoming.Enqueue(NetIncomingMessage.Status(NetConnectionStatus.Disconnected, "Only the loopback address is reached: " + host));
                return null;
            }
            // This stub uses a TCP stream socket, whereas Lidgren sends UDP datagrams through a
            // socket its peer opens on Start.
            var socket = new Socket(address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                if (!socket.ConnectAsync(address, port).Wait(NetConnection.Timeout))
                {
                    throw new TimeoutException();
                }
            }
            catch (Exception)
            {
                socket.Close();
                _incoming.Enqueue(NetIncomingMessage.Status(NetConnectionStatus.Disconnected, "Failed to establish connection"));
                return null;
            }
            var connection = new NetConnection(socket, false);
            connection.Received = (c, data, taken) =>
            {
                _incoming.Enqueue(new NetIncomingMessage(NetIncomingMessageType.Data, data));
                taken();
            };
            // A link that ends after a newer one is made reports nothing.
            connection.Closed = (c, reason) =>
            {
                lock (_incoming)
                {
                    if (c == _connection)
                    {
                        _incoming.Enqueue(NetIncomingMessage.Status(NetConnectionStatus.Disconnected, reason));
                    }
                }
            };
            lock (_incoming)
            {
                _connection = connection;
                _incoming.Enqueue(NetIncomingMessage.Status(NetConnectionStatus.Connected, ""));
            }
            connection.StartReading();
            if (!connection.Send(hailMessage.Data))
            {
                connection.Disconnect("Hail not answered");
            }
            return connection;
        }

        // Waits until the server has taken the message.
        public NetSendResult SendMessage(NetOutgoingMessage message, NetDeliveryMethod method)
        {
            if (ConnectionStatus != NetConnectionStatus.Connected)
            {
                return NetSendResult.FailedNotConnected;
            }
            // This stub blocks until the data is handed over and returns only Sent or Dropped,
            // whereas Lidgren queues the message for its network thread and returns at once.
            return _connection.Send(message.Data) ? NetSendResult.Sent : NetSendResult.Dropped;
        }

        // The next message that has arrived, or null.
        public NetIncomingMessage ReadMessage()
        {
            NetIncomingMessage message;
            return _incoming.TryDequeue(out message) ? message : null;
        }

        public void Disconnect(string byeMessage)
        {
            if (_connection != null)
            {
                _connection.Disconnect(byeMessage);
            }
        }
    }
}
