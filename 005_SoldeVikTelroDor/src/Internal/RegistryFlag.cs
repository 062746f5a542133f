/*
 * Reads and writes a boolean value under a key of the current user's registry hive, falling back
 * to a default when the key or value is absent.
 */
namespace SoldeVik.TelroDor.Internal;

using System;
using Microsoft.Win32;

internal sealed class RegistryFlag
{
    private readonly string keyPath;
    private readonly string valueName;
    private readonly bool defaultValue;

    public RegistryFlag(string keyPath, string valueName, bool defaultValue = false)
    {
        this.keyPath = keyPath;
        this.valueName = valueName;
        this.defaultValue = defaultValue;
    }

    public bool Value
    {
        get
        {
            // Each access opens and disposes the key, and the key is never created, so a missing
            // key reads as the default and a write to it does nothing.
            var regKey = Registry.CurrentUser.OpenSubKey(this.keyPath, RegistryKeyPermissionCheck.ReadWriteSubTree);
            try
            {
                if (regKey is not null)
                {
                    var value = regKey.GetValue(this.valueName);
                    value ??= this.defaultValue;
                    // A bool written by the setter is stored as the text True or False, which
                    // Convert.ToBoolean parses; numeric values count as true when nonzero.
                    return Convert.ToBoolean(value);
                }
            }
            finally
            {
                regKey?.Dispose();
            }

            return this.defaultValue;
        }

        set
        {
            var regKey = Registry.CurrentUser.OpenSubKey(this.keyPath, RegistryKeyPermissionCheck.ReadWriteSubTree);
            try
            {
                if (regKey is not null)
                {
                    regKey.SetValue(this.valueName, value);
                }
            }
            finally
            {
                regKey?.Dispose();
            }
        }
    }
}
