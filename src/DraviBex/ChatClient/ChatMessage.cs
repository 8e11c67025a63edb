/*
 * A received chat message: its text, time and sender.
 */
using System;

namespace DraviBex.ChatClient
{
    public class ChatMessage
    {
        public string Message;
        public DateTime Time;
        public string FromName;
    }
}
