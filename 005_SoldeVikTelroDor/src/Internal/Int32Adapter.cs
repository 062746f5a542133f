using Microsoft.Win32;
using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Stores an integer as a registry DWORD.
/// </summary>
internal sealed class Int32Adapter : RegistrySettingsStore.IRegistryValueConverter
{
    public RegistrySettingsStore.RegistryValueEntry Encode(object value) => new RegistrySettingsStore.RegistryValueEntry { Kind = RegistryValueKind.DWord, Value = (int)value };

    public object Decode(RegistrySettingsStore.RegistryValueEntry entry) => Convert.ToInt32(entry.Value);
}
