/*
 * Binds one registry value under the current user to a DateTime property, converting through
 * RegistryTimestamp with the given TimeSettings.
 */
namespace SoldeVik.TelroDor.Internal;

using System;

internal sealed class RegistryDateTime
{
    private string keyPath;
    private string valueName;
    private TimeSettings settings;

    public RegistryDateTime(string keyPath, string valueName, TimeSettings timeProfile)
    {
        this.keyPath = keyPath;
        this.valueName = valueName;
        this.settings = timeProfile;
    }

    public DateTime Value
    {
        get
        {
            var seconds = (RegistryTimestamp.ReadTimestamp(this.keyPath, this.valueName, this.settings));
            // Null only when the key can't be opened; a missing value reads as zero intervals,
            // which gives the 1970 start time.
            return seconds.GetValueOrDefault(this.settings.UnixEpoch);
        }

        set
        {
            RegistryTimestamp.WriteTimestamp(this.keyPath, this.valueName, value, this.settings);
        }
    }

    public void DeleteValue()
    {
        RegistryTimestamp.DeleteTimestamp(this.keyPath, this.valueName);
    }
}
