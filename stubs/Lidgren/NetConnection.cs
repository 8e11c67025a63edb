// Stands in for Lidgren's NetConnection: one TCP link on the loopback address carrying frames; a sender waits until the other side has taken its frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Lidgren.Network
{
    public class NetConnection
    {
        // No wait on the other side lasts longer than this, in milliseconds.
        internal const int Timeout = 2000;

        private const byte DataFrame = 0;
        private const byte AckFrame = 1;
        private const byte ByeFrame = 2;

        private readonly Socket _socket;
        private readonly bool _waitsForPeerClose;
        private readonly object _writeLock = new object();
        private readonly Dictionary<int, TaskCompletionSource<bool>> _pending = new Dictionary<int, TaskCompletionSource<bool>>();
        private Thread _reader;
        private int _sequence;
        /// <summary>
        /// This stub's status starts at Connected and goes straight to Disconnected; Lidgren's
        /// status also passes through handshake states and through Disconnecting.
        /// </summary>
        private volatile NetConnectionStatus _status = NetConnectionStatus.Connected;

        // Each data frame, on the reading thread, with the call that acknowledges it once taken.
        internal Action<NetConnection, byte[], Action> Received;

        // Once, when the link ends, with the reason.
        internal Action<NetConnection, string> Closed;

        // The server's side leaves closing to the client, so that its port keeps no closed links.
        internal NetConnection(Socket socket, bool waitsForPeerClose)
        {
            _socket = socket;
            _socket.NoDelay = true;
            _waitsForPeerClose = waitsForPeerClose;
        }

        public NetConnectionStatus Status
        {
            get { return _status; }
        }

        internal void StartReading()
        {
            _reader = new Thread(Read) { IsBackground = true, Name = "Lidgren connection" };
            _reader.Start();
        }

        // False if the link is gone or the other side took nothing in time.
        internal bool Send(byte[] payload)
        {
            return Send(DataFrame, payload);
        }

        // Tells the other side why the link ends, waits until it has heard, then ends it.
        public void Disconnect(string byeMessage)
        {
            // This stub's Disconnect blocks its caller until the goodbye is acknowledged and,
            // where it waits for the peer to close, until the reader thread ends, up to Timeout
            // each; Lidgren's Disconnect queues the goodbye and returns at once, leaving the rest
            // to its network thread.
            if (_status == NetConnectionStatus.Connected)
            {
                Send(ByeFrame, Encoding.UTF8.GetBytes(byeMessage ?? ""));
            }
            Finish(byeMessage);
            if (_waitsForPeerClose && _reader != null && Thread.CurrentThread != _reader)
            {
                _reader.Join(Timeout);
            }
            CloseSocket();
        }

        private bool Send(byte kind, byte[] payload)
        {
            var sequence = Interlocked.Increment(ref _sequence);
            var taken = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            lock (_pending)
            {
                if (_status != NetConnectionStatus.Connected)
                {
                    return false;
                }
                _pending[sequence] = taken;
            }
            var sent = Write(kind, sequence, payload) && taken.Task.Wait(Timeout) && taken.Task.Result;
            lock (_pending)
            {
                _pending.Remove(sequence);
            }
            return sent;
        }

        // A frame: kind, sequence number, payload length, payload.
        private bool Write(byte kind, int sequence, byte[] payload)
        {
            var frame = new byte[9 + payload.Length];
            frame[0] = kind;
            BitConverter.GetBytes(sequence).CopyTo(frame, 1);
            BitConverter.GetBytes(payload.Length).CopyTo(frame, 5);
            payload.CopyTo(frame, 9);
            lock (_writeLock)
            {
                try
                {
                    _socket.Send(frame);
                    return true;
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
                {
                    return false;
                }
            }
        }

        private void Read()
        {
            var reason = "Connection lost";
            try
            {
                var header = new byte[9];
                while (ReadExactly(header))
                {
                    var sequence = BitConverter.ToInt32(header, 1);
                    var payload = new byte[BitConverter.ToInt32(header, 5)];
                    if (!ReadExactly(payload))
                    {
                        break;
                    }
                    if (header[0] == AckFrame)
                    {
                        TaskCompletionSource<bool> taken;
                        lock (_pending)
                        {
                            _pending.TryGetValue(sequence, out taken);
                        }
                        taken?.TrySetResult(true);
                    }
                    else if (header[0] == DataFrame)
                    {
                        Received?.Invoke(this, payload, () => Write(AckFrame, sequence, Array.Empty<byte>()));
                    }
                    else
                    {
                        reason = Encoding.UTF8.GetString(payload);
                        Finish(reason);
                        Write(AckFrame, sequence, Array.Empty<byte>());
                        if (!_waitsForPeerClose)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is IOException)
            {
            }
            Finish(reason);
            CloseSocket();
        }

        private bool ReadExactly(byte[] buffer)
        {
            for (var read = 0; read < buffer.Length;)
            {
                var count = _socket.Receive(buffer, read, buffer.Length - read, SocketFlags.None);
                if (count == 0)
                {
                    return false;
                }
                read += count;
            }
            return true;
        }

        private void Finish(string reason)
        {
            lock (_pending)
            {
                if (_status == NetConnectionStatus.Disconnected)
                {
                    return;
                }
                _status = NetConnectionStatus.Disconnected;
                foreach (var taken in _pending.Values)
                {
                    taken.TrySetResult(false);
                }
            }
            // Lidgren reports the end as a StatusChanged message that the application reads from
            // its peer; this stub calls Closed directly, on whichever thread ended the link.
            Closed?.Invoke(this, reason);
        }

        private void CloseSocket()
        {
            lock (_writeLock)
            {
                try
                {
                    _socket.Shutdown(SocketShutdown.Both);
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
                {
                }
                _socket.Close();
            }
        }
    }
}
