/*
 * Checks the two stores the app keeps in isolated storage: FileHelper's device bookmarks and
 * AppSettings. Each test deletes its file first, so earlier runs leave nothing behind. It expects
 * an empty list when the file is missing and defaults for new settings.
 */
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using Common;
using Xunit;

namespace BluetoothTester.Tests
{
    public class StorageTests
    {
        static void Clear(string file)
        {
            IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication();
            if (store.FileExists(file))
            {
                store.DeleteFile(file);
            }
        }

        [Fact]
        public void BookmarksComeBackOnceEachAndNoneWithoutTheFile()
        {
            Clear("SaveFolder\\SavedFile.txt");
            Assert.Empty(FileHelper.LoadDeviceInfo());

            FileHelper.SaveDeviceInfo(new DeviceInfo { Name = "Headset", Address = "0011AABBCCDD", IsPaired = false });
            FileHelper.SaveDeviceInfo(new DeviceInfo { Name = "Laptop", Address = "223344556677", IsPaired = true });
            // This is the headset's address in lower case, so it must not be stored again: two
            // devices come back, and the headset keeps its first name and unpaired flag.
            FileHelper.SaveDeviceInfo(new DeviceInfo { Name = "Again", Address = "0011aabbccdd", IsPaired = true });

            List<DeviceInfo> devices = FileHelper.LoadDeviceInfo();
            Assert.Equal(2, devices.Count);
            Assert.Equal(new[] { "Headset", "0011AABBCCDD" }, new[] { devices[0].Name, devices[0].Address });
            Assert.False(devices[0].IsPaired);
            Assert.Equal(new[] { "Laptop", "223344556677" }, new[] { devices[1].Name, devices[1].Address });
            Assert.True(devices[1].IsPaired);
        }

        [Fact]
        public void SettingsHaveDefaultsAndKeepWhatIsStored()
        {
            Clear("Settings.txt");
            AppSettings settings = new AppSettings();
            Assert.False(settings.AutoReplySetting);
            Assert.Equal(10, settings.PortNumberSetting);

            settings.AutoReplySetting = true;
            settings.PortNumberSetting = 4;

            // A fresh instance must see what the setters stored, with no explicit save call.
            AppSettings later = new AppSettings();
            Assert.True(later.AutoReplySetting);
            Assert.Equal(4, later.PortNumberSetting);
        }
    }
}
