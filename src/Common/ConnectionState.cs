/*
 * Connection states; NoBluetooth is pinned to -1, so the remaining values run 0 through 4.
 */
namespace Common
{
    public enum ConnectionState
    {
        NoBluetooth = -1,
        YesBluetooth,
        Disconnected,
        ClientConnected, //2
        ServerWaiting,
        ServerAccepted
    }
}
