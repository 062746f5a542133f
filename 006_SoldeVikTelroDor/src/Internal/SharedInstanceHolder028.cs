using Microsoft.Win32;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder028
    {
        public static RegistryKey tha(RegistryHive hive, RegistryView view) => RegistryKey.OpenBaseKey(hive, view);
    }
}
