/*
 * Stand-in for the phone's native Bluetooth driver, BluetoothWP7.dll, that Phone.Core reaches
 * through COM; the Linux build compiles it in place of src/Phone/Core/BluetoothManager.cs. It is a
 * loopback radio over TCP on 127.0.0.1: RFCOMM channel N is TCP port BLUETOOTH_PORT_BASE + N
 * (default 47000). The server listens on channel BLUETOOTH_SERVER_CHANNEL (default 10, the app's
 * default port). Paired and found devices are read from BLUETOOTH_DEVICES, "address;name;..."
 * (empty by default). Addresses given back are the TCP end points. Sockets are handed out as
 * handles: 0 is no socket; success is 0 and failure non-zero, as the app reads them.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Phone.Core
{
    /// <summary>
    /// Keeps every open TcpClient or TcpListener in a lock-guarded table under a handle counted up
    /// from 1, and SocketClose removes the entry before stopping or closing the object; StopServer
    /// closes the accepted handle and then the listening one. Send writes the UTF-16 bytes of the
    /// text, cut to len, and receive gives back one byte a call, failing at end of stream. The
    /// status starts at 1 and a new value is only stored. BLUETOOTH_DEVICES is read as address and
    /// name pairs: the paired list comes back joined as given, the found list as "name;address;"
    /// with an odd last entry dropped, and each call counts the pairs. The library calls throw
    /// NotSupportedException.
    /// </summary>
    public class BluetoothManager : IBluetoothManager
    {
        readonly Dictionary<IntPtr, object> _sockets = new Dictionary<IntPtr, object>();
        int _lastHandle;
        int _status = 1;

        static int Setting(string name, int defaultValue)
        {
            string value = System.Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? defaultValue : int.Parse(value);
        }

        static int Port(int channel)
        {
            return Setting("BLUETOOTH_PORT_BASE", 47000) + channel;
        }

        static string[] Devices()
        {
            string devices = System.Environment.GetEnvironmentVariable("BLUETOOTH_DEVICES") ?? string.Empty;
            return devices.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        }

        IntPtr Add(object socket)
        {
            lock (_sockets)
            {
                IntPtr handle = new IntPtr(++_lastHandle);
                _sockets.Add(handle, socket);
                return handle;
            }
        }

        object Find(IntPtr handle)
        {
            lock (_sockets)
            {
                object socket;
                _sockets.TryGetValue(handle, out socket);
                return socket;
            }
        }

        public int SocketConnect(out IntPtr sck, string address, int channel, ref string localAddress, ref string remoteAddress)
        {
            sck = IntPtr.Zero;
            TcpClient client = new TcpClient(AddressFamily.InterNetwork);
            try
            {
                client.Connect(IPAddress.Loopback, Port(channel));
            }
            catch (SocketException)
            {
                client.Close();
                return -1;
            }
            localAddress = client.Client.LocalEndPoint.ToString();
            remoteAddress = client.Client.RemoteEndPoint.ToString();
            sck = Add(client);
            return 0;
        }

        public int SocketSend(IntPtr sck, string data, int len)
        {
            TcpClient client = Find(sck) as TcpClient;
            byte[] bytes = Encoding.Unicode.GetBytes(data);
            try
            {
                client.GetStream().Write(bytes, 0, Math.Min(len, bytes.Length));
                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public int SocketReceive(IntPtr sck, ref int data)
        {
            TcpClient client = Find(sck) as TcpClient;
            try
            {
                data = client.GetStream().ReadByte();
                return data < 0 ? -1 : 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public int SocketClose(IntPtr sck)
        {
            object socket;
            lock (_sockets)
            {
                if (!_sockets.TryGetValue(sck, out socket))
                {
                    return -1;
                }
                _sockets.Remove(sck);
            }
            if (socket is TcpListener)
            {
                ((TcpListener)socket).Stop();
            }
            else
            {
                ((TcpClient)socket).Close();
            }
            return 0;
        }

        public int StartServer(out IntPtr pSck, ref long pRecHandle)
        {
            pSck = IntPtr.Zero;
            int channel = Setting("BLUETOOTH_SERVER_CHANNEL", 10);
            TcpListener listener = new TcpListener(IPAddress.Loopback, Port(channel));
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            try
            {
                listener.Start();
            }
            catch (SocketException)
            {
                return -1;
            }
            pSck = Add(listener);
            pRecHandle = channel;
            return 0;
        }

        public int AcceptConnectionOnServer(IntPtr sck, out IntPtr pAcceptedSck, ref string remoteAddress)
        {
            pAcceptedSck = IntPtr.Zero;
            TcpListener listener = Find(sck) as TcpListener;
            TcpClient client;
            try
            {
                client = listener.AcceptTcpClient();
            }
            catch (Exception)
            {
                return -1;
            }
            remoteAddress = client.Client.RemoteEndPoint.ToString();
            pAcceptedSck = Add(client);
            return 0;
        }

        public int StopServer(IntPtr listenSck, IntPtr acceptedSck, long recHandle)
        {
            SocketClose(acceptedSck);
            return SocketClose(listenSck);
        }

        public int GetBluetoothStatus()
        {
            return _status;
        }

        public int SetBluetoothStatus(int newState)
        {
            _status = newState;
            return 0;
        }

        public int GetPairedDevice(ref string pairedDevice)
        {
            string[] devices = Devices();
            pairedDevice = string.Join(";", devices);
            return devices.Length / 2;
        }

        public int SearchBTDevice(ref string foundDevice, ref int length)
        {
            string[] devices = Devices();
            StringBuilder found = new StringBuilder();
            for (int i = 0; i + 1 < devices.Length; i += 2)
            {
                found.Append(devices[i + 1]).Append(';').Append(devices[i]).Append(';');
            }
            foundDevice = found.ToString();
            length = devices.Length / 2;
            return 0;
        }

        public int LoadLibrary7(string lpFileName, out IntPtr hFind)
        {
            throw new NotSupportedException();
        }

        public int GetProcAddress7(IntPtr hFind, string lpProcName, out IntPtr procAddr)
        {
            throw new NotSupportedException();
        }

        public int FreeLibrary7(IntPtr hFind)
        {
            throw new NotSupportedException();
        }

        public int GetLastError7()
        {
            throw new NotSupportedException();
        }

        public int Test()
        {
            throw new NotSupportedException();
        }
    }
}
