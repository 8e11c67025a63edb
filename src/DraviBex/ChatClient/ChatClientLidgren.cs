/*
 * Talks to a chat server over a Lidgren client: Init stores the address, port and main channel,
 * Connect sends a hail with the name and channel, and the owner's per-frame Update drains the
 * incoming queue. Status changes move State and raise OnConnected or OnDisconnected. Data messages
 * are told apart by their first byte. Send results are matched to callbacks through a per-client
 * counter.
 */
using System;
using System.Collections.Generic;
using DraviBex.ChatCommon;
using Lidgren.Network;
using UnityEngine;

namespace DraviBex.ChatClient
{
    /// <summary>
    /// The chat server's client. What the server sends waits until Update, which its owner calls
    /// each frame, raises it. A client's first message names it and its channel; it sends
    /// (1, id, channel, text) and hears (1, channel, sender, text, UTC ticks), (2, id, passed),
    /// (3, name, reason, seconds) for a ban and (4, channel, reason) for a warning.
    /// </summary>
    public class ChatClientLidgren
    {
        /// <summary>
        /// State starts at READY_TO_CONNECT, the enum's default; Update only ever sets READY or
        /// DISCONNECT.
        /// </summary>
        public enum STATE
        {
            READY_TO_CONNECT,
            READY,
            DISCONNECT
        }

        /// <summary>
        /// The first byte of every data message, as written by SendChatMessage and switched on in
        /// Update.
        /// </summary>
        private const byte ChatMessageType = 1;
        private const byte SendResultType = 2;
        private const byte BanGrantedType = 3;
        private const byte BanWarningType = 4;

        private readonly NetClient _client = new NetClient(new NetPeerConfiguration("chat"));
        /// <summary>
        /// A callback stays here until a result with its id arrives or the send fails at once.
        /// </summary>
        private readonly Dictionary<int, Action<bool>> _sendCallbacks = new Dictionary<int, Action<bool>>();
        private string _address;
        private int _port;
        /// <summary>
        /// Pre-incremented in SendChatMessage, so the first message gets id 1.
        /// </summary>
        private int _lastSendId;

        /// <summary>Every chat message as (sender, text).</summary>
        public event Action<string, string> OnReceiveMessage = delegate { };
        /// <summary>The messages of the main channel.</summary>
        public event Action<ChatMessage> OnReceiveChannelMessage = delegate { };
        public event Action OnConnected = delegate { };
        public event Action OnDisconnected = delegate { };
        public event Action<ClientInfo, BanReason, int> OnBanGranted = delegate { };
        public event Action<string, BanReason> OnBanWarning = delegate { };

        public bool Inited { get; private set; }

        public STATE State { get; private set; }

        public string MainChannel { get; private set; }

        /// <summary>
        /// Only stores the settings; Connect returns early until this has run.
        /// </summary>
        public void Init(string address, int port, string channel)
        {
            _address = address;
            _port = port;
            MainChannel = channel;
            Inited = true;
        }

        /// <summary>
        /// Connects as the name unless connected; the state changes on the next Update.
        /// </summary>
        public void Connect(string name)
        {
            if (!Inited || _client.ConnectionStatus == NetConnectionStatus.Connected)
            {
                return;
            }
            // The hail carries the name first, then the channel.
            var hail = _client.CreateMessage();
            hail.Write(name);
            hail.Write(MainChannel);
            _client.Connect(_address, _port, hail);
        }

        public void Disconnect()
        {
            _client.Disconnect("Bye");
        }

        /// <summary>
        /// The callback hears, on a later Update, whether the server passed the message on.
        /// </summary>
        public void SendChatMessage(string channel, string text, Action<bool> callback)
        {
            var id = ++_lastSendId;
            var message = _client.CreateMessage();
            message.Write(ChatMessageType);
            message.Write(id);
            message.Write(channel);
            message.Write(text);
            // Any send result other than Sent, a queued one included, removes the callback and
            // reports false right away, before Update could ever answer it.
            _sendCallbacks[id] = callback;
            if (_client.SendMessage(message, NetDeliveryMethod.ReliableOrdered) != NetSendResult.Sent)
            {
                _sendCallbacks.Remove(id);
                callback(false);
            }
        }

        /// <summary>
        /// Raises what has arrived since the last call.
        /// </summary>
        public void Update()
        {
            NetIncomingMessage message;
            // Drains every queued message, so one Update can raise several events.
            while ((message = _client.ReadMessage()) != null)
            {
                if (message.MessageType == NetIncomingMessageType.StatusChanged)
                {
                    // A status message holds the status byte and then a reason string, read in
                    // that order.
                    var status = (NetConnectionStatus)message.ReadByte();
                    var reason = message.ReadString();
                    // Every status other than Connected counts as DISCONNECT, and events fire only
                    // on a change. So the first status after Connect, such as InitiatedConnect,
                    // raises OnDisconnected once, and Connected then raises OnConnected.
                    var state = status == NetConnectionStatus.Connected ? STATE.READY : STATE.DISCONNECT;
                    if (state != State)
                    {
                        State = state;
                        Debug.Log(string.IsNullOrEmpty(reason) ? "Chat " + status : "Chat " + status + ": " + reason);
                        if (state == STATE.READY)
                        {
                            OnConnected();
                        }
                        else
                        {
                            OnDisconnected();
                        }
                    }
                    continue;
                }
                // A first byte outside 1 to 4 is ignored.
                switch (message.ReadByte())
                {
                    case ChatMessageType:
                        // C# evaluates the arguments left to right, so the reads follow the wire
                        // order: channel, sender, text, then ticks.
                        Receive(message.ReadString(), message.ReadString(), message.ReadString(), new DateTime(message.ReadInt64(), DateTimeKind.Utc));
                        break;
                    case SendResultType:
                        var id = message.ReadInt32();
                        var passed = message.ReadByte() != 0;
                        Action<bool> callback;
                        // Removing the entry before the call means each callback runs at most
                        // once; a result for an unknown id is dropped.
                        if (_sendCallbacks.TryGetValue(id, out callback))
                        {
                            _sendCallbacks.Remove(id);
                            callback(passed);
                        }
                        break;
                    case BanGrantedType:
                        var info = new ClientInfo { Name = message.ReadString() };
                        var banReason = Reason(message.ReadString());
                        // The seconds are read only after the name and the reason, in the order
                        // the ban message holds them.
                        OnBanGranted(info, banReason, message.ReadInt32());
                        break;
                    case BanWarningType:
                        var warnedChannel = message.ReadString();
                        OnBanWarning(warnedChannel, Reason(message.ReadString()));
                        break;
                }
            }
        }

        private void Receive(string channel, string sender, string text, DateTime time)
        {
            OnReceiveMessage(sender, text);
            // Every message reaches OnReceiveMessage, but only messages for the main channel
            // become ChatMessage objects.
            if (channel == MainChannel)
            {
                OnReceiveChannelMessage(new ChatMessage { Message = text, Time = time, FromName = sender });
            }
        }

        /// <summary>
        /// Case-sensitive; an unknown name, e.g. "Spam", leaves the default BadWords. A numeric
        /// string such as "1" parses to Flood.
        /// </summary>
        private static BanReason Reason(string name)
        {
            BanReason reason;
            Enum.TryParse(name, out reason);
            return reason;
        }
    }
}
