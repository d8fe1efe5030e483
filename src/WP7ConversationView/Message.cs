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
        /// Read once when the class is first used, so every new Message gets the same timestamp
        /// unless Timestamp is set afterwards.
        /// </summary>
        static DateTime _now = DateTime.Now;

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
