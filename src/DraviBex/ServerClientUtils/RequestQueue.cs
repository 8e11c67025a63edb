using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MessagePack;
using S;
using Servers;
using UnityDI;
using UnityEngine;

namespace DraviBex.ServerClientUtils
{
    /// <summary>
    /// Requests to the game server in the order they were made, within the player's session.
    /// Each request's body goes as a MessagePack map; its answer comes a frame later in
    /// DataCollection.Data. An unreachable server keeps the requests for a retry; a request without
    /// an answer in ten seconds, or answered with an error, is dropped and the error raised. A
    /// frozen queue sends and answers nothing more.
    /// </summary>
    public class RequestQueue
    {
        public const float ResponseTimeout = 10f;
        public const float RetryInterval = 5f;

        private readonly List<Entry> _pending = new List<Entry>();
        private readonly List<Entry> _sent = new List<Entry>();
        private bool _frozen;
        private float _nextAttempt;
        private int _definitionsVersion;
        private NetworkState _networkState;

        public Guid PlayerId { get; set; }

        public Guid SessionId { get; private set; }

        public bool IsFrozen
        {
            get { return _frozen; }
        }

        /// <summary>
        /// The server could not be reached; the requests wait for the next attempt.
        /// </summary>
        public event Action ConnectionProblem;

        public event Action<Exception> NoResponse;

        /// <summary>
        /// Another session of the player started since; with the code of this one.
        /// </summary>
        public event Action<string> WrongSession;

        public event Action Maintenance;

        public event Action OldClientVersion;

        public event Action DefinitionsUpdated;

        public event Action<string> HashMismatch;

        public event Action<string> CriticalError;

        /// <summary>
        /// Starts the player's session: what was queued before is dropped and the queue is
        /// thawed; other requests wait until the session is answered.
        /// </summary>
        public void Init(InitRequest request, Action onSessionStarted = null)
        {
            _pending.Clear();
            _sent.Clear();
            _frozen = false;
            _nextAttempt = 0;
            SessionId = Guid.Empty;
            Enqueue(new Entry
            {
                Name = GameServer.InitRequest,
                Body = MessagePackSerializer.NonGeneric.Serialize(typeof(InitRequest), request ?? new InitRequest()),
                OnReply = reply =>
                {
                    SessionId = reply.SessionId;
                    _definitionsVersion = reply.DefinitionsVersion;
                    if (onSessionStarted != null)
                    {
                        onSessionStarted();
                    }
                }
            });
        }

        /// <summary>
        /// Queues a request whose body is any object that MessagePack writes as a map.
        /// </summary>
        public void SendRequest(string name, object request, Action<Response, DataCollection> onResponse)
        {
            if (_frozen)
            {
                Debug.LogWarning("Request queue is frozen, dropped: " + name);
                return;
            }
            Enqueue(new Entry
            {
                Name = name,
                Body = request == null ? null : MessagePackSerializer.NonGeneric.Serialize(request.GetType(), request),
                OnReply = reply =>
                {
                    if (onResponse != null)
                    {
                        onResponse(new Response(), new DataCollection { Data = reply.Data });
                    }
                }
            });
        }

        public void Freeze()
        {
            _frozen = true;
        }

        /// <summary>
        /// Sends what waits for a retry now.
        /// </summary>
        public void TryToConnectImmediately()
        {
            Debug.Log("Connecting, " + _pending.Count + " requests pending");
            _nextAttempt = 0;
            SendPending();
        }

        /// <summary>
        /// Called each frame: hands out the answers that came in an earlier frame, drops the
        /// requests that waited too long and retries an unreachable server when it is time.
        /// </summary>
        public void Update()
        {
            if (_frozen)
            {
                return;
            }
            foreach (var entry in _sent.ToList())
            {
                if (_frozen)
                {
                    return;
                }
                if (entry.Reply != null && entry.ReplyFrame < Time.frameCount)
                {
                    _sent.Remove(entry);
                    Deliver(entry);
                }
                else if (entry.Reply == null && Time.realtimeSinceStartup - entry.SentAt >= ResponseTimeout)
                {
                    _sent.Remove(entry);
                    Raise(NoResponse, new TimeoutException("No response to " + entry.Name + " in " + ResponseTimeout + " s"));
                }
            }
            if (_pending.Count > 0 && Time.realtimeSinceStartup >= _nextAttempt)
            {
                SendPending();
            }
        }

        private void Enqueue(Entry entry)
        {
            _pending.Add(entry);
            if (_networkState == null)
            {
                _networkState = ContainerHolder.Container.Resolve<NetworkState>();
                if (_networkState != null)
                {
                    _networkState.RequestQueue = this;
                }
            }
            if (Time.realtimeSinceStartup >= _nextAttempt)
            {
                SendPending();
            }
        }

        /// <summary>
        /// Sends in order until the server proves unreachable; requests other than the init wait
        /// while the session is being started.
        /// </summary>
        private void SendPending()
        {
            while (_pending.Count > 0 && !_frozen)
            {
                var entry = _pending[0];
                var isInit = entry.Name == GameServer.InitRequest;
                if (!isInit && _sent.Any(e => e.Name == GameServer.InitRequest))
                {
                    return;
                }
                GameServer.Reply reply;
                try
                {
                    reply = GameServer.Send(new GameServer.Request
                    {
                        Name = entry.Name,
                        PlayerId = PlayerId,
                        SessionId = SessionId,
                        ClientVersion = Application.version,
                        DefinitionsVersion = _definitionsVersion,
                        Body = entry.Body
                    });
                }
                catch (IOException e)
                {
                    Debug.LogWarning(entry.Name + ": " + e.Message);
                    _nextAttempt = Time.realtimeSinceStartup + RetryInterval;
                    Raise(ConnectionProblem);
                    return;
                }
                _pending.RemoveAt(0);
                entry.Reply = reply;
                entry.ReplyFrame = Time.frameCount;
                entry.SentAt = Time.realtimeSinceStartup;
                _sent.Add(entry);
            }
        }

        private void Deliver(Entry entry)
        {
            var reply = entry.Reply;
            switch (reply.Status)
            {
                case GameServer.Status.Ok:
                    try
                    {
                        entry.OnReply(reply);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                    break;
                case GameServer.Status.WrongSession:
                    Raise(WrongSession, reply.Message);
                    break;
                case GameServer.Status.Maintenance:
                    Raise(Maintenance);
                    break;
                case GameServer.Status.OldVersion:
                    Raise(OldClientVersion);
                    break;
                case GameServer.Status.NewDefinitions:
                    Raise(DefinitionsUpdated);
                    break;
                case GameServer.Status.HashMismatch:
                    Raise(HashMismatch, reply.Message);
                    break;
                default:
                    Raise(CriticalError, entry.Name + ": " + reply.Message);
                    break;
            }
        }

        private static void Raise(Action handler)
        {
            if (handler != null)
            {
                handler();
            }
        }

        private static void Raise<T>(Action<T> handler, T argument)
        {
            if (handler != null)
            {
                handler(argument);
            }
        }

        private class Entry
        {
            public string Name;
            public byte[] Body;
            public Action<GameServer.Reply> OnReply;
            public GameServer.Reply Reply;
            public int ReplyFrame;
            public float SentAt;
        }
    }
}
