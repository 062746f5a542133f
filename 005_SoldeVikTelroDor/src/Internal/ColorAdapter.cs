using Microsoft.Win32;
using System;
using System.Drawing;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Stores a color as its ARGB value in a registry DWORD.
/// </summary>
internal sealed class ColorAdapter : RegistrySettingsStore.IRegistryValueConverter
{
    public RegistrySettingsStore.RegistryValueEntry Encode(object value) => new RegistrySettingsStore.RegistryValueEntry { Kind = RegistryValueKind.DWord, Value = ((Color)value).ToArgb() };

    public object Decode(RegistrySettingsStore.RegistryValueEntry entry) => Color.FromArgb(Convert.ToInt32(entry.Value));
}
