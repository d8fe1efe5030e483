/*
 * Imports a native COM object through IUnknown so C# can call its Bluetooth socket, server, status
 * and library-loading functions. With ComImport and InterfaceIsIUnknown, each method binds to a
 * vtable slot by its declaration position, so inserting, removing or reordering members would
 * invoke a different native function. PreserveSig makes every method hand back its raw int status
 * instead of turning failures into exceptions, so callers have to check it themselves. Handles
 * link the calls: SocketConnect and AcceptConnectionOnServer produce socket handles of the type
 * SocketSend, SocketReceive and SocketClose take, and StartServer produces the listening socket
 * and record handle that AcceptConnectionOnServer and StopServer accept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Phone.Core
{
    // Managed interface to native DLL, calls methods from C#
    [Guid("A8C0F819-AFEB-4745-A050-1669B44E9EB3")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    public interface IBluetoothManager
    {
        // List all functions and pointers here. Order IMPORTANT.
        [PreserveSig]
        int LoadLibrary7(
          [MarshalAs(UnmanagedType.LPWStr)] string lpFileName,
          out IntPtr hFind
           );

        /// <summary>
        /// Takes the handle produced by LoadLibrary7 as hFind; the procedure name is marshalled as
        /// an ANSI LPStr, unlike the wide LPWStr strings everywhere else in this interface.
        /// </summary>
        [PreserveSig]
        int GetProcAddress7(
           IntPtr hFind,
          [MarshalAs(UnmanagedType.LPStr)] string lpProcName,
           out IntPtr procAddr
           );

        /// <summary>
        /// Releases the handle obtained from LoadLibrary7.
        /// </summary>
        [PreserveSig]
        int FreeLibrary7(
           IntPtr hFind
           );

        /// <summary>
        /// Has no parameters; the error code comes back directly as the int return value.
        /// </summary>
        [PreserveSig]
        int GetLastError7();

        // Method 1
        [PreserveSig]
        int Test();

        // Method 2
        [PreserveSig]
        int SocketConnect(
                                     out IntPtr sck,
            [MarshalAs(UnmanagedType.LPWStr)] string address,
                                          int channel,
            [MarshalAs(UnmanagedType.LPWStr)] ref string localAddress,
            [MarshalAs(UnmanagedType.LPWStr)] ref string remoteAddress
        );

        // Method 3
        [PreserveSig]
        int SocketSend(
           IntPtr sck,
           [MarshalAs(UnmanagedType.LPWStr)] string data,
           int len
          );

        // Method 4
        [PreserveSig]
        int SocketReceive(
           IntPtr sck,
           ref int data
          );

        // Method 5
        [PreserveSig]
        int SocketClose(
           IntPtr sck
          );

        // Method 6
        [PreserveSig]
        int StartServer(out IntPtr pSck,
           ref long pRecHandle);


        // Method 7
        [PreserveSig]
        int AcceptConnectionOnServer(IntPtr sck,
           out IntPtr pAcceptedSck,
           [MarshalAs(UnmanagedType.LPWStr)]ref string remoteAddress);

        // method 8
        [PreserveSig]
        int StopServer(IntPtr listenSck, IntPtr acceptedSck, Int64 recHandle);

        // method 9
        [PreserveSig]
        int GetBluetoothStatus();

        // method 10
        [PreserveSig]
        int SetBluetoothStatus(Int32 newState);

        // method 11
        [PreserveSig]
        int GetPairedDevice(
            [MarshalAs(UnmanagedType.LPWStr)] ref string pairedDevice);

        //method 12
        [PreserveSig]
        int SearchBTDevice(
            [MarshalAs(UnmanagedType.LPWStr)] ref string foundDevice,
                                ref int length);
    }

}
