using Microsoft.Win32;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Stores a string as a registry string.
/// </summary>
internal sealed class StringAdapter : RegistrySettingsStore.IRegistryValueConverter
{
    public RegistrySettingsStore.RegistryValueEntry Encode(object value) => value is null ? null : new RegistrySettingsStore.RegistryValueEntry { Kind = RegistryValueKind.String, Value = (string)value };

    public object Decode(RegistrySettingsStore.RegistryValueEntry entry) => entry.Value as string;
}
