using Microsoft.Win32;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder029
    {
        public static RegistryKey thc(RegistryKey key, string name, bool writable) => key.OpenSubKey(name, writable);
    }
}
