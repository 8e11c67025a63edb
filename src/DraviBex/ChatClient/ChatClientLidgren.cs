using System;
using Servers;
using UnityEngine;

namespace DraviBex.ChatClient
{
    public class ChatClientLidgren
    {
        /// <summary>A chat message as (sender, text).</summary>
        public event Action<string, string> OnReceiveMessage;

        public void Connect(string address)
        {
            if (!ChatServer.Connect(address, ReceiveMessage))
            {
                Debug.LogWarning("Cannot connect to chat server " + address);
            }
        }

        private void ReceiveMessage(string sender, string text)
        {
            if (OnReceiveMessage != null)
            {
                OnReceiveMessage(sender, text);
            }
        }
    }
}
