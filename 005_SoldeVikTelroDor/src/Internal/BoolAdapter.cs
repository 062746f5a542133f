using Microsoft.Win32;
using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Stores a boolean as a registry DWORD.
/// </summary>
internal sealed class BoolAdapter : RegistrySettingsStore.IRegistryValueConverter
{
    public RegistrySettingsStore.RegistryValueEntry Encode(object value) => new RegistrySettingsStore.RegistryValueEntry { Kind = RegistryValueKind.DWord, Value = (bool)value ? 1 : 0 };

    public object Decode(RegistrySettingsStore.RegistryValueEntry entry) => Convert.ToInt32(entry.Value) != 0;
}
