using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("BluetoothTester")]
[assembly: AssemblyProduct("BluetoothTester")]
[assembly: ComVisible(false)]
[assembly: Guid("A5C6C076-F802-4B52-ACF2-F18D697076ED")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: NeutralResourcesLanguageAttribute("en-US")]
