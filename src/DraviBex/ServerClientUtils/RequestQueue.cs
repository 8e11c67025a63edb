using System;
using System.Collections.Generic;
using S;
using UnityEngine;

namespace DraviBex.ServerClientUtils
{
    /// <summary>
    /// Requests to the game server, kept in the order they were made until they can be sent. A
    /// frozen queue takes no more requests.
    /// </summary>
    public class RequestQueue
    {
        private readonly Queue<KeyValuePair<string, Request>> _pending = new Queue<KeyValuePair<string, Request>>();
        private bool _frozen;

        public Guid PlayerId { get; set; }

        public void SendRequest(string name, Request request, Action<Response, DataCollection> onResponse)
        {
            if (_frozen)
            {
                Debug.LogWarning("Request queue is frozen, dropped: " + name);
                return;
            }
            _pending.Enqueue(new KeyValuePair<string, Request>(name, request));
        }

        public void Freeze()
        {
            _frozen = true;
        }

        public void TryToConnectImmediately()
        {
            Debug.Log("Connecting, " + _pending.Count + " requests pending");
        }
    }
}
