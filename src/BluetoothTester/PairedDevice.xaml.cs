/*
 * Lists paired and bookmarked Bluetooth devices, lets the user pick one, and passes the choice
 * back to the previous page through the application state under the key "DeviceInfoToConnect". The
 * constructor builds the list from a semicolon-separated string of paired devices, then adds saved
 * bookmarks. If that list is empty when the page is shown, the user is offered a search. A search
 * shows a progress bar and runs on a separate thread, which hands its results back to the page
 * through the Dispatcher.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Common;

namespace BluetoothTester
{
    public partial class PairedDevice : PhoneApplicationPage
    {
        /// <summary>
        /// Created and added by Search_Click, then removed by the search thread's dispatched
        /// callback, which reads this field when it runs.
        /// </summary>
        ProgressBar _ProgressBar;

        public PairedDevice()
        {
            InitializeComponent();

            PopulatePairedDeviceList();
        }

		#region Event Handlers

        private void Done_Click(object sender, EventArgs e)
        {
            if (lstDestinations.SelectedItem == null)
            {
                MessageBox.Show("Please select a remote device from list", "Warning", MessageBoxButton.OK);
                return;
            }

            DeviceInfo di = lstDestinations.SelectedItem as DeviceInfo;

            // State.Add throws if the key is already present; Cancel_Click removes any entry left
            // under the same key.
            PhoneApplicationService.Current.State.Add("DeviceInfoToConnect", di);

            if (NavigationService.CanGoBack)
            {
                lstDestinations.DataContext = null;
                NavigationService.GoBack();
            }
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            if(PhoneApplicationService.Current.State.ContainsKey("DeviceInfoToConnect"))
            {
                PhoneApplicationService.Current.State.Remove("DeviceInfoToConnect");
            }

            if (NavigationService.CanGoBack)
            {
                lstDestinations.DataContext = null;
                NavigationService.GoBack();
            }
        }

        private void Search_Click(object sender, EventArgs e)
        {
            lstDestinations.DataContext = null;

            // The page cannot show its bar without this application resource, so a missing style
            // stops the search with an exception.
            Style style = Application.Current.Resources["PerformanceProgressBar"] as Style;

            if (style == null)
                throw new InvalidOperationException("The style was not found.");

            // A search still running leaves its bar: this search's bar takes its place.
            if (_ProgressBar != null)
                ContentPanel.Children.Remove(_ProgressBar);

            _ProgressBar = new ProgressBar
            {
                IsIndeterminate = true,
                Style = style
            };
            _ProgressBar.VerticalAlignment = VerticalAlignment.Top;
            ContentPanel.Children.Add(_ProgressBar);

            PageTitle.Text = "Searching";

            // SearchDevice runs off the UI thread, so it changes the page only through
            // Dispatcher.BeginInvoke.
            Thread searchDeviceThread = new Thread(new ThreadStart(SearchDevice));

            searchDeviceThread.Start();
        }

		#endregion Event Handlers

		#region Override
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // The DataContext is null after a search has started or the page has been left, so the
            // prompt appears only when the constructor's list is present and empty.
            if (lstDestinations.DataContext != null)
            {
                ObservableCollection<DeviceInfo> oscDeviceInfo = lstDestinations.DataContext as ObservableCollection<DeviceInfo>;

                if (oscDeviceInfo != null && oscDeviceInfo.Count == 0)
                {
                    if (MessageBox.Show("No paired devices found\r\nDo you want to search new devices?", "Warning", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                    {
                        // The handler ignores its arguments, so the button is passed only to match
                        // the signature.
                        this.Search_Click(SearchButton, EventArgs.Empty);
                    }
                }
            }
        } 
		#endregion Override

	    #region Private Method
        private void PopulatePairedDeviceList()
        {
            string pairedDeviceAddArray = string.Empty;

            // The call fills the string passed by reference with address;name pairs.
            Phone.Phone.Bluetooth.GetPairedDevice(ref pairedDeviceAddArray);

            ObservableCollection<DeviceInfo> oscDeviceInfo = new ObservableCollection<DeviceInfo>();

            string[] pairedDevices = pairedDeviceAddArray.Split(';');

            // Stopping at Length - 1 drops a trailing unpaired item. For example, "AA:BB;Phone;"
            // splits into three items, so the loop runs only for i = 0, giving address "AA:BB" and
            // name "Phone".
            for (int i = 0; i < pairedDevices.Length - 1; i += 2)
            {
                oscDeviceInfo.Add(new DeviceInfo
                {
                    Name = pairedDevices[i + 1],
                    Address = pairedDevices[i].ToUpper(),
                    IsPaired = true
                });
            }

            List<DeviceInfo> bookmarkList = FileHelper.LoadDeviceInfo();

            for (int i = 0; i < bookmarkList.Count; i++)
            {
                // A bookmarked device that has since been paired is already listed.
                if (!oscDeviceInfo.Contains(bookmarkList[i]))
                    oscDeviceInfo.Add(bookmarkList[i]);
            }

            lstDestinations.DataContext = oscDeviceInfo;
        }

        private void SearchDevice()
        {
            String deviceAddArray = String.Empty;
            int deviceCount = 0;

            int ret = Phone.Phone.Bluetooth.SearchBTDevice(ref deviceAddArray, ref deviceCount);

            if (ret == 0)
            {
                ObservableCollection<DeviceInfo> oscDeviceInfo = new ObservableCollection<DeviceInfo>();

                string[] devices = deviceAddArray.Split(';');

                // Search results come as name;address, the reverse of the paired list.
                // "Kit;aa:bb;" gives name "Kit" and address "AA:BB", and a blank name becomes
                // "Unknown Name".
                for (int i = 0; i < devices.Length - 1; i += 2)
                {
                    string deviceName = string.IsNullOrWhiteSpace(devices[i]) ? "Unknown Name" : devices[i];

                    oscDeviceInfo.Add(new DeviceInfo
                    {
                        Name = deviceName,
                        Address = devices[i + 1].ToUpper(),
                        IsPaired = false
                    });
                }

                // Controls can only be changed on the UI thread, so the list and title are updated
                // there.
                Dispatcher.BeginInvoke(() =>
                {
                    ContentPanel.Children.Remove(_ProgressBar);
                    PageTitle.Text = "Connect to";
                    lstDestinations.DataContext = oscDeviceInfo;
                }
                );
            }
            else
            {
                // On a failed search the bar is removed and the title restored, and the list stays
                // empty because Search_Click cleared it.
                Dispatcher.BeginInvoke(() =>
                {
                    ContentPanel.Children.Remove(_ProgressBar);
                    PageTitle.Text = "Connect to";
                    MessageBox.Show("The search for devices failed", "Warning", MessageBoxButton.OK);
                }
                );
            }
        }
		#endregion Private Method
    }
}
