/*
 * Extension methods that show or hide an element through a storyboard stored in the element's own
 * Resources. The storyboard is found by the element's name plus a suffix. When no storyboard is
 * found, the element's Visibility is set directly instead.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace WP7ConversationView
{
public static class Util
{
    /// <summary>
    /// Shows the specified element, optionally with animation
    /// </summary>
    /// <param name="element">Element to show</param>
    /// <param name="completedAction">Action to take when animation completes</param>
    public static void Show(this FrameworkElement element, Action completedAction)
    {
        // For an element named Panel the key is PanelShowAnim; an unnamed element yields ShowAnim.
        string showStoryBoardKey = element.Name + "ShowAnim";
        Storyboard showStoryboard = element.Resources[showStoryBoardKey] as Storyboard;
        // completedAction runs only when a storyboard exists and finishes; on the direct
        // Visibility path it is never called. The handler removes itself, so each show runs only
        // its own action.
        if (showStoryboard != null)
        {
            showStoryboard.Begin();
            EventHandler completed = null;
            completed = (s, e) =>
            {
                showStoryboard.Completed -= completed;
                completedAction.Invoke();
            };
            showStoryboard.Completed += completed;
        }
        else
        {
            element.Visibility = Visibility.Visible;
        }
    }
    /// <summary>
    /// Hides the specified element, optionally with animation
    /// </summary>
    /// <param name="element">Element to hide</param>
    public static void Hide(this FrameworkElement element)
    {
        string hideStoryBoardKey = element.Name + "HideAnim";
        Storyboard hideStoryboard = element.Resources[hideStoryBoardKey] as Storyboard;
        if (hideStoryboard != null)
        {
            // With a storyboard present, Visibility is not changed here, so the storyboard itself
            // must collapse or fade the element.
            hideStoryboard.Begin();
        }
        else
        {
            element.Visibility = Visibility.Collapsed;
        }
    }
}
}
