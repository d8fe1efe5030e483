/*
 * Runs a Bluetooth chat page that works either as a client or as a server. OnNavigatedTo checks
 * the radio and connects to any device left in the app state. Server_Click starts a listening
 * socket and a thread. Each worker thread reads one value at a time from its socket, builds lines
 * ending in carriage return, and marshals them to the UI thread, where they are added to the bound
 * message collection. ChangeConnectionState maps each connection state to the title colour, the
 * composer visibility and which app bar buttons are enabled. IntPtr.Zero in a socket field means
 * "not open", and the worker loops stop when Disconnect clears these fields.
 */
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using BluetoothTester;
using BluetoothTester.Extension;
using Common;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Phone.Tasks;
using Phone.Core;
using WP7ConversationView;

namespace BluetoothTester
{
    public partial class MainPage : PhoneApplicationPage
    {
        /// <summary>
        /// Client-side socket handle, set by Connect. ConnectionWorker loops only while this is
        /// non-zero, and Send_Click uses it before trying the server socket.
        /// </summary>
        IntPtr _ConnectionSocket = IntPtr.Zero;
        /// <summary>
        /// Server listen socket and the socket accepted on it. ServerWorker loops only while both
        /// are non-zero.
        /// </summary>
        IntPtr _ListenSocket = IntPtr.Zero;
        IntPtr _AcceptedSocket = IntPtr.Zero;
        /// <summary>
        /// Filled by StartServer and later passed back to StopServer.
        /// </summary>
        Int64 _RecordHandle;
        Thread _ConnectionThread;
        Thread _ServerThread;

        string _LocalAddress;
        /// <summary>
        /// Written by ServerWorker before it raises ServerAccepted, and shown in the status text
        /// for that state.
        /// </summary>
        string _RemoteAddress;

        /// <summary>
        /// Bound as the page DataContext. It is only changed on the UI thread: the workers add to
        /// it through Dispatcher.BeginInvoke.
        /// </summary>
        MessageCollection messages = new MessageCollection();

        Storyboard scrollViewerStoryboard;
        DoubleAnimation scrollViewerScrollToEndAnim;

        /// <summary>
        /// ScrollViewer.VerticalOffset is read-only and cannot be animated. The storyboard animates
        /// this page property instead, and its change callback pushes each value into
        /// ScrollToVerticalOffset.
        /// </summary>
        static readonly DependencyProperty VerticalOffsetProperty = DependencyProperty.Register(
           "VerticalOffset", typeof(double), typeof(MainPage), new PropertyMetadata((double)0, OnVerticalOffsetChanged));
        
        /// <summary>
        /// Created in OnNavigatedTo. ChangeConnectionState and both workers read it, so they depend
        /// on the page having been navigated to first.
        /// </summary>
        AppSettings _AppSettings;

        // Constructor
        public MainPage()
        {
            InitializeComponent();
            PrepareSystem();
        }

        private void PrepareSystem()
        {
            // Messages will be inserted one by one to the collection.
            DataContext = messages;

            // A one-second eased scroll. From and To are filled in on each call to
            // ScrollConversationToEnd.
            scrollViewerScrollToEndAnim = new DoubleAnimation()
            {
                Duration = TimeSpan.FromSeconds(1),
                EasingFunction = new SineEase()
            };
            // Targets the page itself and its VerticalOffsetProperty, not the ScrollViewer.
            Storyboard.SetTarget(scrollViewerScrollToEndAnim, this);
            Storyboard.SetTargetProperty(scrollViewerScrollToEndAnim, new PropertyPath(VerticalOffsetProperty));

            scrollViewerStoryboard = new Storyboard();
            scrollViewerStoryboard.Children.Add(scrollViewerScrollToEndAnim);

            // Very important to add it to the resource otherwise the animation will not work
            Resources.Add("scrollViewerStoryboard", scrollViewerStoryboard);
        }

        /// <summary>
        /// Can be called from the worker threads, for example through Disconnect, so all UI work is
        /// queued to the dispatcher. The auto-reply setting is read when the queued delegate runs,
        /// not when the state change is requested.
        /// </summary>
        private void ChangeConnectionState(Common.ConnectionState state)
        {
            this.Dispatcher.BeginInvoke(() =>
            {
                // Get state of auto reply.
                bool autoReply = _AppSettings.AutoReplySetting;

                // Change connection state
                switch (state)
                {
                    //Starting
                    case Common.ConnectionState.NoBluetooth:
                        // No radio: red title, composer hidden, and all four app bar buttons
                        // disabled, so no connection can be started.
                        PageTitle.Foreground = new SolidColorBrush(Colors.Red);

                        // Hide text area
                        SenderZone.Visibility = System.Windows.Visibility.Collapsed;

                        // Hide all button icons
                        ApplicationBarHelpers.DisableButton(base.ApplicationBar, (int)AppBarButtons.SendMessage);
                        // Buttons are addressed by index, using the AppBarButtons value cast to
                        // int.
                        ApplicationBarHelpers.DisableButton(base.ApplicationBar, (int)AppBarButtons.ClientConnect);
                        ApplicationBarHelpers.DisableButton(base.ApplicationBar, (int)AppBarButtons.ServerConnect);
                        ApplicationBarHelpers.DisableButton(base.ApplicationBar, (int)AppBarButtons.Disconnect);
                        MessageTextBlock.Text = "Bleutooth is Off";
                        break;
                    case Common.ConnectionState.YesBluetooth:
                        // All buttons are disabled here too, but SenderZone visibility is left as
                        // it was.
                        PageTitle.Foreground = new SolidColorBrush(Colors.White);

                        // Hide all button icons
                        ApplicationBarHelpers.DisableButton(base.ApplicationBar, (int)AppBarButtons.SendMessage);
                        ApplicationBarHelpers.DisableButton(base.ApplicationBar, (int)AppBarButtons.ClientConnect);
                        ApplicationBarHelpers.DisableButton(base.ApplicationBar, (int)AppBarButtons.ServerConnect);
                        ApplicationBarHelpers.DisableButton(base.ApplicationBar, (int)AppBarButtons.Disconnect);
                        MessageTextBlock.Text = "Bleutooth is On";
                        break;
                    case Common.ConnectionState.Disconnected:
                        // Idle: only the two mode-choice buttons (client connect, server start)
                        // are enabled.
                        PageTitle.Foreground = new SolidColorBrush(Colors.Red);

                        // Hide text area
                        SenderZone.Visibility = System.Windows.Visibility.Collapsed;

                        // Admin has to choose mode -> enable 'client pick' and 'enable server' icon
                        ApplicationBarHelpers.DisableButton(base.ApplicationBar, (int)AppBarButtons.SendMessage);
                        ApplicationBarHelpers.EnableButton(base.ApplicationBar, (int)AppBarButtons.ClientConnect);
                        ApplicationBarHelpers.EnableButton(base.ApplicationBar, (int)AppBarButtons.ServerConnect);
                        ApplicationBarHelpers.DisableButton(base.ApplicationBar, (int)AppBarButtons.Disconnect);
                        MessageTextBlock.Text = string.Empty;
                        break;
                    case Common.ConnectionState.ClientConnected:
                        // With auto reply on, ConnectionWorker echoes every line back itself, so
                        // manual sending is hidden and disabled.
                        PageTitle.Foreground = new SolidColorBrush(Colors.Green);
                        if (!autoReply) // Show Text Editor, has to be if auto reply off
                        {
                            SenderZone.Visibility = System.Windows.Visibility.Visible;
                            ApplicationBarHelpers.EnableButton(base.ApplicationBar, (int)AppBarButtons.SendMessage);
                        }
                        else
                        {
                            // Replies are sent automatically
                            SenderZone.Visibility = System.Windows.Visibility.Collapsed;
                            ApplicationBarHelpers.DisableButton(base.ApplicationBar, (int)AppBarButtons.SendMessage);
                        }

                        ApplicationBarHelpers.DisableButton(base.ApplicationBar, (int)AppBarButtons.ClientConnect);
                        ApplicationBarHelpers.DisableButton(base.ApplicationBar, (int)AppBarButtons.ServerConnect);
                        ApplicationBarHelpers.EnableButton(base.ApplicationBar, (int)AppBarButtons.Disconnect);
                        MessageTextBlock.Text = string.Empty;
                        break;
                    case Common.ConnectionState.ServerWaiting:
                        // Only Disconnect stays enabled, so the user can abandon the wait. The
                        // composer's visibility is not changed.
                        PageTitle.Foreground = new SolidColorBrush(Colors.Yellow);

                        // Disable all icons, waiting for connection
                        ApplicationBarHelpers.DisableButton(base.ApplicationBar, (int)AppBarButtons.SendMessage);
                        ApplicationBarHelpers.DisableButton(base.ApplicationBar, (int)AppBarButtons.ClientConnect);
                        ApplicationBarHelpers.DisableButton(base.ApplicationBar, (int)AppBarButtons.ServerConnect);
                        ApplicationBarHelpers.EnableButton(base.ApplicationBar, (int)AppBarButtons.Disconnect);
                        MessageTextBlock.Text = "Waiting for new connection...";
                        break;
                    case Common.ConnectionState.ServerAccepted:
                        // Same composer rules as ClientConnected. _RemoteAddress is read when the
                        // delegate runs, after ServerWorker has stored it.
                        PageTitle.Foreground = new SolidColorBrush(Colors.Blue);
                        if (!autoReply)
                        {
                            SenderZone.Visibility = System.Windows.Visibility.Visible;
                            ApplicationBarHelpers.EnableButton(base.ApplicationBar, (int)AppBarButtons.SendMessage);
                        }
                        else
                        {
                            // Replies are sent automatically
                            SenderZone.Visibility = System.Windows.Visibility.Collapsed;
                            ApplicationBarHelpers.DisableButton(base.ApplicationBar, (int)AppBarButtons.SendMessage);
                        }

                        ApplicationBarHelpers.DisableButton(base.ApplicationBar, (int)AppBarButtons.ClientConnect);
                        ApplicationBarHelpers.DisableButton(base.ApplicationBar, (int)AppBarButtons.ServerConnect);
                        ApplicationBarHelpers.EnableButton(base.ApplicationBar, (int)AppBarButtons.Disconnect);
                        MessageTextBlock.Text = "Connection from " + _RemoteAddress;
                        break;
                }
            });
        }

        /// <summary>
        /// Any open client socket is closed first, which also publishes Disconnected. The socket
        /// field must be set before the worker starts, because the worker's loop exits as soon as
        /// it sees IntPtr.Zero.
        /// </summary>
        private void Connect(string address, int channel)
        {
            string localAddress = string.Empty;
            string remoteAddress = string.Empty;

            // Disconnect first
            if (_ConnectionSocket != IntPtr.Zero)
            {
                Disconnect();
            }

            // A zero handle after this call is treated as failure. The returned status code and
            // the two address strings are not used.
            Phone.Phone.Bluetooth.SocketConnect(out _ConnectionSocket, address, channel, ref localAddress, ref remoteAddress);
            if (_ConnectionSocket == IntPtr.Zero)   // Error connect
            {
                ChangeConnectionState(Common.ConnectionState.Disconnected);
                return;
            }
            else
            {
                if (_ConnectionSocket != IntPtr.Zero)
                {
                    string sendData = "CIAO";
                    // Sends a fixed greeting as soon as the connection is made. The length
                    // argument is twice the character count, the byte size of the string's UTF-16
                    // characters: 4 chars become 8.
                    Phone.Phone.Bluetooth.SocketSend(_ConnectionSocket, sendData, sendData.Length * 2);
                }

                // Change to connected state
                ChangeConnectionState(Common.ConnectionState.ClientConnected);

                // Start client worker
                _ConnectionThread = new Thread(ConnectionWorker);
                // The receive loop runs on its own thread because SocketReceive is called on it
                // repeatedly.
                _ConnectionThread.Start();
            }
        }

        /// <summary>
        /// Closing a socket and then zeroing its field is what ends the matching worker loop on its
        /// next check. When both a client and a server socket are open, Disconnected is published
        /// twice.
        /// </summary>
        private void Disconnect()
        {
            if (_ConnectionSocket != IntPtr.Zero)
            {
                Phone.Phone.Bluetooth.SocketClose(_ConnectionSocket);
                _ConnectionSocket = IntPtr.Zero;

                ChangeConnectionState(Common.ConnectionState.Disconnected);
            }

            if (_ListenSocket != IntPtr.Zero)
            {
                Phone.Phone.Bluetooth.SocketClose(_ListenSocket);
                _ListenSocket = IntPtr.Zero;

                // The accepted socket is closed only inside the listen-socket branch, so it is
                // released only when a listen socket is also open.
                if (_AcceptedSocket != IntPtr.Zero)
                {
                    Phone.Phone.Bluetooth.SocketClose(_AcceptedSocket);
                    _AcceptedSocket = IntPtr.Zero;
                }

                ChangeConnectionState(Common.ConnectionState.Disconnected);
            }
        }

        /// <summary>
        /// Toggles server mode. With no listen socket it starts the server and a ServerWorker
        /// thread. Otherwise it aborts the thread and asks the native side to stop, leaving
        /// _ListenSocket unchanged.
        /// </summary>
        public void Listen()
        {
            if (_ListenSocket == IntPtr.Zero)
            {
                int answer = Phone.Phone.Bluetooth.StartServer(out _ListenSocket, ref _RecordHandle);
                if (answer == 0)
                {
                    _ServerThread = new Thread(ServerWorker);
                    _ServerThread.Start();
                }
            }
            else
            {
                try
                {
                    // Any exception from Abort is swallowed, so StopServer is still reached.
                    _ServerThread.Abort();
                }
                catch (Exception)
                {
                }

                Phone.Phone.Bluetooth.StopServer(_ListenSocket, _AcceptedSocket, _RecordHandle);
            }
        }

        /// <summary>
        /// Lines are framed by carriage return. Each non-zero value received is appended as a char,
        /// and value 13 completes a line. Example: receiving 'h', 'i', 13 builds "hi\r", which is
        /// published as "hi". A negative result calls Disconnect, which zeroes the socket and ends
        /// the loop.
        /// </summary>
        public void ConnectionWorker()
        {
            int receivedData = 0;
            int ret;
            StringBuilder content = new StringBuilder();

            while (_ConnectionSocket != IntPtr.Zero)
            {
                ret = Phone.Phone.Bluetooth.SocketReceive(_ConnectionSocket, ref receivedData);
                if (ret >= 0)
                {
                    if (receivedData != 0)
                    {
                        content.Append((char)receivedData);
                    }

                    if (receivedData == 13)
                    {
                        // Both CR and LF are stripped. The LF that follows a peer's CR arrives
                        // first in the next buffer, so it would otherwise lead the next message.
                        string msgReceived = content.ToString().Replace("\r", string.Empty).Replace("\n", string.Empty);
                        content.Clear();
                        // msgReceived is a new local on each pass, so each queued delegate
                        // captures its own line.
                        this.Dispatcher.BeginInvoke(() =>
                        {
                            this.Focus();  // For make it hide keyboard immediately
                            messages.Add(new Message
                            {
                                Side = MessageSide.You, // From server
                                Text = msgReceived
                            });
                        });

                        // The setting is read again for every line, so toggling auto reply takes
                        // effect on the next message. The echo is sent with CRLF so the peer's
                        // framing sees its carriage return.
                        if (_AppSettings.AutoReplySetting)  // Auto Reply
                        {
                            Phone.Phone.Bluetooth.SocketSend(_ConnectionSocket, msgReceived + "\r\n", (msgReceived + "\r\n").Length * 2);
                            this.Dispatcher.BeginInvoke(() =>
                            {
                                this.Focus();  // For make it hide keyboard immediately

                                this.TextInput.Text = string.Empty;

                                messages.Add(new Message
                                {
                                    Side = MessageSide.Me,
                                    Text = msgReceived
                                });
                            });
                        }

                        // Queued after the message adds, so the dispatcher runs them before the
                        // scroll starts.
                        Dispatcher.BeginInvoke(() => ScrollConversationToEnd());                        
                    }
                }
                else
                {
                    Disconnect();
                }
            }
        }

        /// <summary>
        /// Blocks in AcceptConnectionOnServer until a peer connects. A non-zero result ends the
        /// thread with no state change. After accepting, it uses the same CR framing and auto-reply
        /// handling as ConnectionWorker, reading from the accepted socket.
        /// </summary>
        public void ServerWorker()
        {
            string remoteAddress = string.Empty;
            int ret;
            
            ret = Phone.Phone.Bluetooth.AcceptConnectionOnServer(_ListenSocket, out _AcceptedSocket, ref remoteAddress);
            if (ret == 0)
            {
                // Stored before the state change, because the ServerAccepted delegate reads this
                // field.
                _RemoteAddress = remoteAddress;
                ChangeConnectionState(Common.ConnectionState.ServerAccepted);

                int receivedData = 0;
                StringBuilder content = new StringBuilder();

                // The loop ends when Disconnect clears either the listen socket or the accepted
                // socket.
                while (_ListenSocket != IntPtr.Zero && _AcceptedSocket != IntPtr.Zero)
                {
                    ret = Phone.Phone.Bluetooth.SocketReceive(_AcceptedSocket, ref receivedData);
                    if (ret >= 0)
                    {
                        if (receivedData != 0)
                        {
                            content.Append((char)receivedData);
                        }

                        if (receivedData == 13)
                        {
                            string msgReceived = content.ToString().Replace("\r", string.Empty).Replace("\n", string.Empty);
                            content.Clear();
                            this.Dispatcher.BeginInvoke(() =>
                            {
                                this.Focus();  // For make it hide keyboard immediately
                                messages.Add(new Message
                                {
                                    Side = MessageSide.You,
                                    Text = msgReceived
                                });
                            });

                            if (_AppSettings.AutoReplySetting)  // Auto Reply
                            {
                                Phone.Phone.Bluetooth.SocketSend(_AcceptedSocket, msgReceived + "\r\n", (msgReceived + "\r\n").Length * 2);
                                this.Dispatcher.BeginInvoke(() =>
                                {
                                    this.Focus();  // For make it hide keyboard immediately

                                    this.TextInput.Text = string.Empty;

                                    messages.Add(new Message
                                    {
                                        Side = MessageSide.Me,
                                        Text = msgReceived
                                    });
                                });
                            }
                            Dispatcher.BeginInvoke(() => ScrollConversationToEnd());
                        }
                    }
                    else
                    {
                        Disconnect();
                    }
                }
            }
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            // A new AppSettings is made on every navigation. Each one reads the same isolated
            // storage settings, so stored values carry over.
            _AppSettings = new AppSettings();

            // Returning to the page without a device to connect: keep the current state.
            if (e.NavigationMode != System.Windows.Navigation.NavigationMode.New
                && e.IsNavigationInitiator == true)
            {
                // When returning to the page from inside the app with no pending device, the
                // method returns early. This keeps the current connection and state instead of
                // resetting to Disconnected.
                if (PhoneApplicationService.Current.State.ContainsKey("DeviceInfoToConnect") == false)
                    return;
            }

            // Only PowerOff is treated as "off". Any other status leads to the Disconnected state.
            int ret = Phone.Phone.Bluetooth.GetBluetoothStatus();
            if (ret == (int)Phone.Phone.BluetoothState.PowerOff)
            {
                ChangeConnectionState(Common.ConnectionState.NoBluetooth);
                ret = -1;
                if (MessageBox.Show("Bluetooth is Off\r\nWould ativate it now?", "Question", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    ConnectionSettingsTask connectionSettingsTask = new ConnectionSettingsTask();
                    connectionSettingsTask.ConnectionSettingsType = ConnectionSettingsType.Bluetooth;
                    // Opens the system Bluetooth settings. When the user comes back, OnNavigatedTo
                    // runs again and re-checks the status.
                    connectionSettingsTask.Show();
                    /*
                     * When Bluetooth has ativated, back to this to re-calculate
                     * then 'Yes Bluetooth' will show automatically
                    */
                }
            }
            else
            {
                ChangeConnectionState(Common.ConnectionState.Disconnected);
            }

            // A DeviceInfo left in the app state under this key is connected to once. The key is
            // removed first, so a later navigation does not connect again.
            if (PhoneApplicationService.Current.State.ContainsKey("DeviceInfoToConnect"))
            {
                DeviceInfo info = PhoneApplicationService.Current.State["DeviceInfoToConnect"] as DeviceInfo;
                PhoneApplicationService.Current.State.Remove("DeviceInfoToConnect");

                if (info.IsPaired == false)
                {
                    // Unpaired devices are added to the saved device list, unless Contains already
                    // finds an equal entry.
                    List<DeviceInfo> devices = FileHelper.LoadDeviceInfo();

                    // if not already in the list, add it.
                    if (devices.Contains(info) == false)
                        FileHelper.SaveDeviceInfo(info);
                }

                // The stored port setting, default 10, is passed as the channel.
                Connect(info.Address, _AppSettings.PortNumberSetting);
            }
        }

        private void Client_Click(object sender, EventArgs e)
        {
            // Redirect to paired device activity to choose server
            Uri uri = new Uri("/PairedDevice.xaml", UriKind.Relative);
            // The chosen device comes back through the DeviceInfoToConnect state key, which
            // OnNavigatedTo reads.
            NavigationService.Navigate(uri);

            if (messages != null)
                messages.Clear();
        }

        private void Server_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog leaves everything unchanged.
            if (MessageBox.Show("Are you sure to start server mode?", "Question", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
            {
                // Stop touch icon button
                return;
            }

            if(messages != null)
            messages.Clear();

            // Any earlier server thread is aborted, and any exception from Abort is ignored,
            // before a new server starts.
            if (_ServerThread != null)
            {
                try
                {
                    _ServerThread.Abort();
                }
                catch (Exception)
                {
                }
            }

            // ServerWaiting and the worker are started only when StartServer returns 0.
            int ret = Phone.Phone.Bluetooth.StartServer(out _ListenSocket, ref _RecordHandle);
            if (ret == 0)
            {
                ChangeConnectionState(Common.ConnectionState.ServerWaiting);

                _ServerThread = new Thread(ServerWorker);
                _ServerThread.Start();
            }
        }

        private void Disconnect_Click(object sender, EventArgs e)
        {
            Disconnect();
        }

        private void Send_Click(object sender, EventArgs e)
        {
            // Sends on the client socket if one is open, otherwise on the accepted server socket.
            // CRLF is appended so the peer's CR framing ends the line.
            string sendData = TextInput.Text;
            if (_ConnectionSocket != IntPtr.Zero)
            {
                Phone.Phone.Bluetooth.SocketSend(_ConnectionSocket, sendData + "\r\n", (sendData + "\r\n").Length * 2);
            }
            else if (_AcceptedSocket != IntPtr.Zero)
            {
                Phone.Phone.Bluetooth.SocketSend(_AcceptedSocket, sendData + "\r\n", (sendData + "\r\n").Length * 2);
            }
                
            this.Focus();  // For make it hide keyboard immediately
            
            TextInput.Text = string.Empty;

            // The message is shown as sent even when neither socket is open.
            messages.Add(new Message
            {
                Side = MessageSide.Me,
                Text = sendData
            });
            
            // The emulated receive never yields data, so on the emulator the text is echoed
            // locally as an incoming message.
            if (Microsoft.Devices.Environment.DeviceType == Microsoft.Devices.DeviceType.Emulator)
            {
                messages.Add(new Message
                {
                    Side = MessageSide.You,
                    Text = sendData
                });
            }
            
            conversationView.LayoutRoot.DataContext = messages;
        }

        #region Scroll to end events
        /// <summary>
        /// The dependency property callback is static, so it forwards the change to the owning page
        /// instance.
        /// </summary>
        private static void OnVerticalOffsetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var instance = d as MainPage;
            instance.OnVerticalOffsetChanged(e);
        }

        private void OnVerticalOffsetChanged(DependencyPropertyChangedEventArgs e)
        {
            ConversationScrollViewer.ScrollToVerticalOffset((double)e.NewValue);
        }

        #endregion


        private void Setting_Click(object sender, EventArgs e)
        {
            // Redirect to the settings page
            Uri uri = new Uri("/SettingPage.xaml", UriKind.Relative);
            NavigationService.Navigate(uri);
        }

        private void TextInput_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void TextInput_GotFocus(object sender, RoutedEventArgs e)
        {
            // If the conversation is shorter than the viewport, the padding rectangle is shown
            // first and the scroll is passed to Util.Show as a callback.
            if (ConversationContentContainer.ActualHeight < ConversationScrollViewer.ActualHeight)
                Util.Show(PaddingRectangle, () => ScrollConversationToEnd());
            else
                ScrollConversationToEnd();
        }

        /// <summary>
        /// Animates from the current offset to the full content height. The storyboard ticks drive
        /// VerticalOffsetProperty, which scrolls the viewer.
        /// </summary>
        private void ScrollConversationToEnd()
        {
            scrollViewerScrollToEndAnim.From = ConversationScrollViewer.VerticalOffset;
            scrollViewerScrollToEndAnim.To = ConversationContentContainer.ActualHeight;
            scrollViewerStoryboard.Begin();
        }

        private void TextInput_LostFocus(object sender, RoutedEventArgs e)
        {
            // Removes the padding added on focus, then scrolls again for the new content height.
            Util.Hide(PaddingRectangle);
            ScrollConversationToEnd();
        }
    }
}
