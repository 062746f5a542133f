using Microsoft.Win32;
using System;
using System.Globalization;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Stores a culture by name in a registry string.
/// </summary>
internal sealed class CultureInfoAdapter : RegistrySettingsStore.IRegistryValueConverter
{
    public RegistrySettingsStore.RegistryValueEntry Encode(object value) => value is null ? null : new RegistrySettingsStore.RegistryValueEntry { Kind = RegistryValueKind.String, Value = ((CultureInfo)value).Name };

    public object Decode(RegistrySettingsStore.RegistryValueEntry entry) => CultureInfo.GetCultureInfo(Convert.ToString(entry.Value));
}
