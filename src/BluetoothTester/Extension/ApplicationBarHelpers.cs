/*
 * Extension methods that switch an application bar icon button on or off by its position in the
 * bar's Buttons collection.
 */
using Microsoft.Phone.Shell;

namespace BluetoothTester.Extension
{
    public static class ApplicationBarHelpers
    {
        /// <summary>
        /// buttonID is the index in add order; an out-of-range index or an entry that is not an
        /// ApplicationBarIconButton throws.
        /// </summary>
        public static void EnableButton(this IApplicationBar appBar, int buttonID)
        {
            var button = (ApplicationBarIconButton)appBar.Buttons[buttonID];
            button.IsEnabled = true;
        }
 
        public static void DisableButton(this IApplicationBar appBar, int buttonID)
        {
            var button = (ApplicationBarIconButton)appBar.Buttons[buttonID];
            button.IsEnabled = false;
        }
    }
}
