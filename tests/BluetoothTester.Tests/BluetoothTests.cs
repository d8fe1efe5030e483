/*
 * Runs one full exchange through Phone.Phone.Bluetooth: start a server and accept on a background
 * thread, connect a client on channel 10, send one line and read it back, then close and stop. The
 * order matters: the server listens before the client connects, the accept ends before its handle
 * is read, and the client closes before the server side can see the stream end. Return codes are
 * read as zero for success and non-zero for failure.
 */
using System;
using System.Text;
using System.Threading;
using Xunit;

namespace BluetoothTester.Tests
{
    public class BluetoothTests
    {
        // Reads one line as MainPage's workers do: byte by byte, zeros skipped, up to the carriage return.
        static string ReceiveLine(IntPtr sck)
        {
            StringBuilder content = new StringBuilder();
            int receivedData = 0;
            while (receivedData != 13)
            {
                Assert.True(Phone.Phone.Bluetooth.SocketReceive(sck, ref receivedData) >= 0);
                if (receivedData != 0)
                {
                    content.Append((char)receivedData);
                }
            }
            return content.ToString().Replace("\r", string.Empty).Replace("\n", string.Empty);
        }

        [Fact]
        public void ServerAndClientExchangeALineUntilTheClientCloses()
        {
            IntPtr listenSocket, acceptedSocket = IntPtr.Zero, clientSocket;
            long recordHandle = 0;
            string serverSeen = string.Empty, localAddress = string.Empty, remoteAddress = string.Empty;
            Assert.Equal(0, Phone.Phone.Bluetooth.StartServer(out listenSocket, ref recordHandle));
            // Accepting blocks until a client arrives, so it runs off the test thread; Join below
            // waits for it before acceptedSocket is read.
            Thread server = new Thread(() => Phone.Phone.Bluetooth.AcceptConnectionOnServer(listenSocket, out acceptedSocket, ref serverSeen));
            server.IsBackground = true;
            server.Start();

            Assert.Equal(0, Phone.Phone.Bluetooth.SocketConnect(out clientSocket, "00112233AABB", 10, ref localAddress, ref remoteAddress));
            server.Join();
            Assert.NotEqual(IntPtr.Zero, acceptedSocket);
            Assert.Equal(localAddress, serverSeen);

            string sendData = "hello there";
            // The length is in bytes: 13 characters times 2 gives 26.
            Phone.Phone.Bluetooth.SocketSend(clientSocket, sendData + "\r\n", (sendData + "\r\n").Length * 2);
            Assert.Equal(sendData, ReceiveLine(acceptedSocket));

            Phone.Phone.Bluetooth.SocketClose(clientSocket);
            // Left of the line: the zero byte after the carriage return and the UTF-16 line feed.
            int data = 0, ret = 0;
            // After the carriage return, 3 bytes remain (0, 10, 0), so the fourth read meets the
            // closed stream and returns a negative code.
            for (int reads = 0; reads < 4 && ret >= 0; reads++)
            {
                ret = Phone.Phone.Bluetooth.SocketReceive(acceptedSocket, ref data);
            }
            Assert.True(ret < 0);

            Phone.Phone.Bluetooth.StopServer(listenSocket, acceptedSocket, recordHandle);
            // With nothing listening on channel 10, the connect fails and the out handle stays
            // zero.
            Assert.NotEqual(0, Phone.Phone.Bluetooth.SocketConnect(out clientSocket, "00112233AABB", 10, ref localAddress, ref remoteAddress));
            Assert.Equal(IntPtr.Zero, clientSocket);
        }
    }
}
