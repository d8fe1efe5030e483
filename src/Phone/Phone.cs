/*
 * Static wrappers over the native Bluetooth library. On a real device each method forwards its
 * arguments to BluetoothLibCaller.lib and returns its result code. On the emulator each method
 * returns canned values without touching native code: fake non-zero handles, fixed address
 * strings, status Discoverable, and receives that always yield 0. This lets the page's connect,
 * server and receive flows run without hardware.
 */
using System;
using Phone.Core;
using Microsoft.Phone.InteropServices;
using Microsoft.Devices;

namespace Phone
{
    public static class Phone
    {

        public class Bluetooth
        {
            public static int SocketConnect(out IntPtr sck, string address, int channel,
                                            ref string localAddress, ref string remoteAddress)
            {
                // On the emulator this reports success with handle 1, so callers that test for
                // IntPtr.Zero treat it as connected.
                if (Microsoft.Devices.Environment.DeviceType == DeviceType.Emulator)
                {
                    sck = new IntPtr(1);
                    localAddress = "000000000000";
                    remoteAddress = "1234567890AB";
                    return 0;
                }
                
                return Core.BluetoothLibCaller.lib.SocketConnect(out sck, address, channel,
                                                                 ref localAddress, ref remoteAddress);
            }
            
            public static int SocketSend(IntPtr sck, string data, int len)
            {
                if (Microsoft.Devices.Environment.DeviceType == DeviceType.Emulator)
                {
                    return 0;
                }

                return Core.BluetoothLibCaller.lib.SocketSend(sck, data, len);
            }

            public static int SocketReceive(IntPtr sck, ref int data)
            {
                if (Microsoft.Devices.Environment.DeviceType == DeviceType.Emulator)
                {
                    // A received value of 0 is skipped by the page's workers, so on the emulator
                    // no text ever arrives.
                    data = 0;
                    return 0;
                }

                return Core.BluetoothLibCaller.lib.SocketReceive(sck, ref data);
            }
            
            public static int SocketClose(IntPtr sck)
            {
                if (Microsoft.Devices.Environment.DeviceType == DeviceType.Emulator)
                {
                    return 0;
                }

                return Core.BluetoothLibCaller.lib.SocketClose(sck);
            }

            public static int StartServer(out IntPtr pSck, ref Int64 pRecHandle)
            {
                if (Microsoft.Devices.Environment.DeviceType == DeviceType.Emulator)
                {
                    // Returns handle 1 and record handle 1 with status 0, which the page treats as
                    // a started server.
                    pSck = new IntPtr(1);
                    pRecHandle = 1;
                    return 0;
                }

                return Core.BluetoothLibCaller.lib.StartServer(out pSck, ref pRecHandle);
            }

            public static int AcceptConnectionOnServer(IntPtr sck, out IntPtr pAcceptedSck, ref string remoteAddress)
            {
                if (Microsoft.Devices.Environment.DeviceType == DeviceType.Emulator)
                {
                    pAcceptedSck = new IntPtr(1);
                    remoteAddress = "1234567890AB";
                    // Blocks the calling thread for ten seconds before reporting an accepted
                    // connection, so the waiting state can be seen.
                    System.Threading.Thread.Sleep(10000);
                    return 0;
                }
                
                return Core.BluetoothLibCaller.lib.AcceptConnectionOnServer(sck, out pAcceptedSck, ref remoteAddress);
            }

            public static int StopServer(IntPtr listenSck, IntPtr acceptedSck, Int64 recHandle)
            {
                if (Microsoft.Devices.Environment.DeviceType == DeviceType.Emulator)
                {
                    return 0;
                }

                return Core.BluetoothLibCaller.lib.StopServer(listenSck, acceptedSck, recHandle);
            }

            public static int GetBluetoothStatus()
            {
                if (Microsoft.Devices.Environment.DeviceType == DeviceType.Emulator)
                {
                    // Reports Discoverable, which is not PowerOff, so the page treats the radio as
                    // on.
                    return (int)BluetoothState.Discoverable;
                }
                
                return Core.BluetoothLibCaller.lib.GetBluetoothStatus();
            }

            public static int SetBluetoothStatus(BluetoothState newState)
            {
                if (Microsoft.Devices.Environment.DeviceType == DeviceType.Emulator)
                {
                    return 0;
                }

                return Core.BluetoothLibCaller.lib.SetBluetoothStatus((int)newState);
            }

            public static int GetPairedDevice(ref string pairedDevice)
            {
                if (Microsoft.Devices.Environment.DeviceType == DeviceType.Emulator)
                {
                    pairedDevice = "000000000000;Fake Device";
                    // Returns a fixed device string with a result of 1.
                    return 1;
                }

                return Core.BluetoothLibCaller.lib.GetPairedDevice(ref pairedDevice);
            }

            public static int SearchBTDevice(ref string foundDevice, ref int length)
            {
                if (Microsoft.Devices.Environment.DeviceType == DeviceType.Emulator)
                {
                    foundDevice = "Device 1;000000000000";
                    length = 1;
                    return 0;
                }

                return Core.BluetoothLibCaller.lib.SearchBTDevice(ref foundDevice, ref length);
            }

        }

        /// <summary>
        /// The numeric values are passed to and compared against native status codes as ints, so
        /// they must not be renumbered.
        /// </summary>
        public enum BluetoothState
        {
            PowerOff = 0,
            Connectable = 1,
            Discoverable = 2
        }
    }
}
