using Microsoft.Win32;
using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Stores an enum value by name in a registry string.
/// </summary>
internal sealed class EnumAdapter<T> : RegistrySettingsStore.IRegistryValueConverter where T : struct, Enum
{
    public RegistrySettingsStore.RegistryValueEntry Encode(object value) => new RegistrySettingsStore.RegistryValueEntry { Kind = RegistryValueKind.String, Value = value.ToString() };

    public object Decode(RegistrySettingsStore.RegistryValueEntry entry) => Enum.TryParse(Convert.ToString(entry.Value), true, out T result) ? result : null;
}
