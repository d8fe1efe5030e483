/*
 * Stand-in for the phone's Microsoft.Phone.InteropServices.ComBridge, for the Linux build. On the
 * phone it registers a native COM DLL so that its [ComImport] classes can be created; here the
 * driver is the managed stand-in in BluetoothManager.cs, so there is nothing to register.
 */
using System;

namespace Microsoft.Phone.InteropServices
{
    public static class ComBridge
    {
        public static void RegisterComDll(string componentFileName, Guid clsid)
        {
        }
    }
}
