using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.IO.IsolatedStorage;

namespace BluetoothTester
{
    public class AppSettings
    {
        // Our isolated storage settings
        IsolatedStorageSettings settings;

        // The isolated storage key names of our settings
        const string AutoReplyKeyName = "chkAutoReply";
        const string PortNumberKeyName = "loopPortNumber";

        // The default value
        const bool AutoReplySettingDefault = false;
        const int PortNumberSettingDefault = 10;

        /// <summary>
        /// Constructor that gets the application settings.
        /// </summary>
        public AppSettings()
        {
            // Get the settings for this application.
            settings = IsolatedStorageSettings.ApplicationSettings;
        }

        // Update a setting value for our application. If the Setting does not
        // exist, then add the setting.
        public bool AddOrUpdateValue(string Key, Object value)
        {
            bool valueChanged = false;

            // If the key exists
            if (settings.Contains(Key))
            {
                // If the value has changed
                if (settings[Key] != value)
                {
                    // Store the new value
                    settings[Key] = value;
                    valueChanged = true;
                }
            }
            // Otherwise create the key.
            else
            {
                settings.Add(Key, value);
                valueChanged = true;
            }
            return valueChanged;
        }

        // Get the current value of the setting, or if it is not found, set the 
        // setting to the default setting.
        public T GetValueOrDefault<T>(string Key, T defaultValue)
        {
            T value;

            // If the key exists, retrieve the value.
            if (settings.Contains(Key))
            {
                value = (T)settings[Key];
            }
            // Otherwise, use the default value.
            else
            {
                value = defaultValue;
            }

            return value;
        }

        /// <summary>
        /// Save the settings.
        /// </summary>
        public void Save()
        {
            settings.Save();
        }

        /// <summary>
        /// Property to get and set Auto Reply Setting Key.
        /// </summary>
        public bool AutoReplySetting
        {
            get
            {
                return GetValueOrDefault<bool>(AutoReplyKeyName, AutoReplySettingDefault);
            }
            set
            {
                if (AddOrUpdateValue(AutoReplyKeyName, value))
                {
                    Save();
                }
            }
        }

        public int PortNumberSetting
        {
            get
            {
                return GetValueOrDefault<int>(PortNumberKeyName, PortNumberSettingDefault);
            }
            set
            {
                if (AddOrUpdateValue(PortNumberKeyName, value))
                {
                    Save();
                }
            }
        }
    }
}
