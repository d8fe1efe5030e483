/*
 * Settings page that builds its application bar in code and binds to a fresh AppSettings object,
 * so the auto-reply check box shows the stored value. Done copies the check box and the looping
 * selector's current item into the settings, saves them and goes back. Cancel goes back without
 * saving, so changes made on the page are dropped.
 */
using System;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace BluetoothTester
{
    public partial class SettingPage : PhoneApplicationPage
    {
        public AppSettings AppSettings
        {
            get;
            set;
        }
        public SettingPage()
        {
            this.InitializeComponent();
            // Add the ApplicationBar and associate menu items with event handlers
            this.ApplicationBar = new ApplicationBar();
            this.ApplicationBar.IsMenuEnabled = true;
            this.ApplicationBar.IsVisible = true;
            this.ApplicationBar.Opacity = 1;
 
            ApplicationBarIconButton saveButton = new ApplicationBarIconButton(new Uri("/Images/ApplicationBar.Check.png", UriKind.Relative));
            saveButton.Text = "done";
            saveButton.Click += new EventHandler(DoneButton_Click);

            ApplicationBarIconButton cancelButton = new ApplicationBarIconButton(new Uri("/Images/ApplicationBar.Cancel.png", UriKind.Relative));
            cancelButton.Text = "cancel";
            cancelButton.Click += new EventHandler(CancelButton_Click);
            
            // Add order fixes the indexes: done is button 0 and cancel is button 1, which matters
            // for the index-based enable and disable helpers.
            this.ApplicationBar.Buttons.Add(saveButton);
            this.ApplicationBar.Buttons.Add(cancelButton);
            this.AppSettings = new AppSettings();
            loopPortNumber.SelectedItem = AppSettings.PortNumberSetting;
            // Setting the DataContext after InitializeComponent lets the check box binding resolve
            // against the new settings object.
            this.DataContext = AppSettings;
            
        }

        #region Click Event Handler
        private void DoneButton_Click(object sender, System.EventArgs e)
        {
            // IsChecked is a nullable bool, so an indeterminate (null) state is stored as false.
            this.AppSettings.AutoReplySetting = chkAutoReply.IsChecked == true;
            this.AppSettings.PortNumberSetting = loopPortNumber.SelectedItem;
            this.AppSettings.Save();
            // GoBack is only attempted when there is a page behind this one; otherwise the page
            // stays open after saving.
            if (NavigationService.CanGoBack)
            {
                NavigationService.GoBack();
            }
        }

       private void CancelButton_Click(object sender, System.EventArgs e)
        {           
            if (NavigationService.CanGoBack)
            {
                NavigationService.GoBack();
            }
        }
        #endregion
    }
}
