/*
 * Observable list of chat messages, so bound views update when it changes.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media.Animation;
using Phone.Core;

namespace WP7ConversationView
{
    public class MessageCollection : ObservableCollection<Message>
    {
    }
}
