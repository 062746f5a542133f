using Microsoft.Win32;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder031
    {
        public static object thg(RegistryKey key, string name, object defaultValue) => key.GetValue(name, defaultValue);
    }
}
