/*
 * Chat message with its text, time and side. The side decides which template the presenter uses to
 * show it.
 */
using System;

namespace WP7ConversationView
{
    public class Message
    {
        /// <summary>
        /// Read as each Message is created, so a new Message carries its own creation time
        /// unless Timestamp is set afterwards.
        /// </summary>
        DateTime _now = DateTime.Now;

        public Message()
        {
            Timestamp = _now;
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
