/*
 * Registers the native Bluetooth COM DLL with ComBridge once. The _Initialized flag makes repeated
 * Init calls do nothing.
 */
using System;
using Microsoft.Phone.InteropServices;

namespace Phone.Core
{
    public static class Interop
    {
        private static bool _Initialized;

        public static void Init()
        {
            if (_Initialized) return;

            ComBridge.RegisterComDll("BluetoothWP7.dll", new Guid("595C6A2D-1918-4FAE-8FE9-339C30E2E170"));
            _Initialized = true;
        }
    }
}
