using Microsoft.Win32;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfInstanceHolder036
{
    public static string fbpi(RegistryHive hive, string subKey, string valueName, string defaultValue) => (Registry.GetValue((hive == RegistryHive.ClassesRoot ? Registry.ClassesRoot : hive == RegistryHive.CurrentUser ? Registry.CurrentUser : Registry.LocalMachine).Name + "\\" + subKey, valueName, defaultValue) ?? defaultValue).ToString();
}
