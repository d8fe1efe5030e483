/*
 * Chat message with its text, time and side. The side decides which template the presenter uses to
 * show it.
 */
using System;

namespace WP7ConversationView
{
    public class Message
    {
        public Message()
        {
            Timestamp = DateTime.Now;
        }

        public string Text
        {
            get;
            set;
        }

        public DateTime Timestamp
        {
            get;
            set;
        }

        public MessageSide Side
        {
            get;
            set;
        }
    }
}
