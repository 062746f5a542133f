using Microsoft.Win32;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder056
    {
        public static RegistryKey tjg(RegistryKey key, string name, RegistryKeyPermissionCheck check) => key.OpenSubKey(name, check);
    }
}
