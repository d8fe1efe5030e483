/*
 * Content control that picks its template from the message it shows: MeTemplate for messages on
 * the Me side, YouTemplate for the You side. This gives the two-sided look of a conversation list.
 */
using System.Windows;
using System.Windows.Controls;

namespace WP7ConversationView
{
public class MessageContentPresenter : ContentControl
{
    public DataTemplate MeTemplate
    {
        get;
        set;
    }

    public DataTemplate YouTemplate
    {
        get;
        set;
    }
    protected override void OnContentChanged(object oldContent, object newContent)
    {
        base.OnContentChanged(oldContent, newContent);

        Message message = newContent as Message;
        // Non-message content keeps whatever template is already set.
        if (message == null)
        {
            return;
        }
        
        if (message.Side == MessageSide.Me)
        {
            base.ContentTemplate = MeTemplate;
        }
        else if (message.Side == MessageSide.You)
        {
            base.ContentTemplate = YouTemplate;
        }
    }
    }
}
