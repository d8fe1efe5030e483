/*
 * Two-valued enum, Me (0) and You (1), marking a message's side.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WP7ConversationView
{
    public enum MessageSide
    {
        Me,
        You
    }
}
