/*
 * Enumerates four app bar button identifiers, numbered zero to three in declaration order.
 */
using System.Runtime.CompilerServices;

namespace BluetoothTester.Extension
{
    public enum AppBarButtons
    {
        SendMessage,
        ClientConnect,
        ServerConnect,
        Disconnect
    }
}
