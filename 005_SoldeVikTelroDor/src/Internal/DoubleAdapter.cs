using Microsoft.Win32;
using System;
using System.Globalization;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Stores a double as an invariant registry string.
/// </summary>
internal sealed class DoubleAdapter : RegistrySettingsStore.IRegistryValueConverter
{
    public RegistrySettingsStore.RegistryValueEntry Encode(object value) => new RegistrySettingsStore.RegistryValueEntry { Kind = RegistryValueKind.String, Value = ((double)value).ToString("R", CultureInfo.InvariantCulture) };

    public object Decode(RegistrySettingsStore.RegistryValueEntry entry) => Convert.ToDouble(entry.Value, CultureInfo.InvariantCulture);
}
