using System.Runtime.InteropServices;

namespace Phone.Core
{
    // COM class of the native driver BluetoothWP7.dll, registered by Interop.Init.
    [ComImport]
    [Guid("595C6A2D-1918-4FAE-8FE9-339C30E2E170")]
    public class BluetoothManager
    {
    }
}
