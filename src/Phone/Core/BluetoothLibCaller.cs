/*
 * Static holder for the Bluetooth manager. The static constructor calls Interop.Init before it
 * creates the BluetoothManager, so that runs first, on the first use of this class. The manager is
 * then exposed through lib.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Phone.Core
{
    public static class BluetoothLibCaller
    {
        static Dictionary<string, IntPtr> dllPtrs = new Dictionary<string, IntPtr>();

        static Dictionary<string, IntPtr> methodPtrs = new Dictionary<string, IntPtr>();
       
        public static IBluetoothManager lib;

        static BluetoothLibCaller()
        {
            Interop.Init();
            // The as cast leaves lib null if BluetoothManager does not implement
            // IBluetoothManager.
            lib = new BluetoothManager() as IBluetoothManager;
        }

        public static int[] DestructorInts;
    }
}
