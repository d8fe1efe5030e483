/*
 * Stand-in for the phone platform's Microsoft.Devices.Environment (Microsoft.Phone.dll), for the
 * Linux build: it reports a real device, so Phone.Phone.Bluetooth reaches the driver (here the
 * loopback stand-in, BluetoothManager.cs) rather than its emulator answers.
 */
namespace Microsoft.Devices
{
    public enum DeviceType
    {
        Device,
        Emulator
    }

    public static class Environment
    {
        public static DeviceType DeviceType
        {
            get { return DeviceType.Device; }
        }
    }
}
