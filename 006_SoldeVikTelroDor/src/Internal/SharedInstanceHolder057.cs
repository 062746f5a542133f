using Microsoft.Win32;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder057
    {
        public static object tji(RegistryKey key, string name) => key.GetValue(name);
    }
}
