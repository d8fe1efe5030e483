/*
 * Looping selector of the RFCOMM channel numbers, 1 to 30, built on the toolkit's LoopingSelector.
 * SelectedItem is the chosen channel; the settings page shows the stored port in it and stores it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls.Primitives;

namespace Controls.Primitives
{
    public class DigitLoopingSelector : LoopingSelector
    {
        public DigitLoopingSelector()
        {
            ItemSize = new Size(148, 148);
            DataSource = new ChannelDataSource();
        }

        public int SelectedItem
        {
            get { return (int)DataSource.SelectedItem; }
            set { DataSource.SelectedItem = value; }
        }

        /// <summary>
        /// Feeds the endless wheel: the selector asks for the neighbours of each shown item through
        /// GetNext and GetPrevious, so the 30 channels repeat in a loop.
        /// </summary>
        class ChannelDataSource : ILoopingSelectorDataSource
        {
            const int FirstChannel = 1;
            const int LastChannel = 30;

            /// <summary>
            /// Held boxed as an int and starts on channel 1 until something is assigned.
            /// </summary>
            object _selectedItem = FirstChannel;

            public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

            public object GetNext(object relativeTo)
            {
                int channel = (int)relativeTo;
                // Wraps past the end: after 30 comes 1, after 12 comes 13.
                return channel == LastChannel ? FirstChannel : channel + 1;
            }

            public object GetPrevious(object relativeTo)
            {
                int channel = (int)relativeTo;
                // Wraps the other way: before 1 comes 30.
                return channel == FirstChannel ? LastChannel : channel - 1;
            }

            public object SelectedItem
            {
                get { return _selectedItem; }
                set
                {
                    // Equals compares the boxed ints by value, so assigning the current channel
                    // again raises no SelectionChanged.
                    if (value.Equals(_selectedItem))
                    {
                        return;
                    }
                    object oldItem = _selectedItem;
                    _selectedItem = value;
                    if (SelectionChanged != null)
                    {
                        // The old and new channels each travel as a one-item array.
                        SelectionChanged(this, new SelectionChangedEventArgs(new object[] { oldItem }, new object[] { value }));
                    }
                }
            }
        }
    }
}
