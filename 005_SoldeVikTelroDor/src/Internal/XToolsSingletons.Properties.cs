/*
 * Builds registry key paths once, from decoded segments and the product version, and offers typed
 * reads and writes of values beneath them. Every read goes through
 * ReadLocalMachineOrCurrentUserRegistryKeyValue, which tries the current user's hive before the
 * local machine's, so a per-user value overrides a machine-wide one. Every write goes only to the
 * current user's hive. Both paths map the RegistryHive argument to one of the built base paths in
 * OpenSettingsKey and append the sub-key. Failures inside registry access are logged and turn into
 * the caller's default, while null names throw.
 */
using System;
using System.Globalization;

using Microsoft.Win32;

namespace SoldeVik.TelroDor.Internal;

internal static class RegistrySettings
{
    /// <summary>
    /// Computed last in the static constructor from a chain of calls, after all key paths are set.
    /// </summary>
    public static readonly string InstallId;
    public static readonly string XToolsRoot;
    public static readonly string XToolsGui;
    public static readonly string XToolsCurrentVersionRoot;
    public static readonly string RootSettingsKey;
    public static readonly string RootGeneralKey;
    public static readonly string RootLegacyKey;
    public static readonly string XToolsCurrentVersionGeneral;
    public static readonly string CurrentVersionSettingsKey;
    public static readonly string ProductRootKey;
    public static readonly string CurrentVersionAltKey;
    public static readonly string CurrentVersionLegacyKey;
    public static readonly string ProductLanguageKey;
    public static readonly string ProductLanguageSubKey;

    private const string LanguageValueName = "Language";
    private const string ActiveLanguageValueName = "ActiveLanguage";
    private const string HelpUrlValueName = "HelpURL";

    /// <summary>
    /// Caches for Culture's getter: the name is read from the registry only while empty, and the
    /// resolved culture is kept for the life of the process.
    /// </summary>
    private static string s_CurrentUICultureName;
    private static CultureInfo s_CurrentUICulture;

    /// <summary>
    /// Assignment order matters because later paths are built from earlier ones. Several extend
    /// XToolsRoot, RootLegacyKey extends RootSettingsKey, the current-version keys extend
    /// XToolsCurrentVersionRoot, and ProductLanguageSubKey extends ProductLanguageKey, which
    /// extends ProductRootKey.
    /// </summary>
    static RegistrySettings()
    {
        XToolsRoot = StringResourceDecoder.Decrypt("", 59282);
        XToolsGui = string.Concat(XToolsRoot, StringResourceDecoder.Decrypt("", 59799));
        // The version numbers from XToolsGlobals.VersionInfo sit between decoded segments; with
        // Major 25 and Minor 1 the text is segment, "25", segment, "1", so keys under this root
        // differ per version.
        XToolsCurrentVersionRoot = string.Concat(XToolsRoot,
                                                 $"{StringResourceDecoder.Decrypt("", 59294)}{XToolsGlobals.VersionInfo.Major}{StringResourceDecoder.Decrypt("", 60242)}{XToolsGlobals.VersionInfo.Minor}");
        RootSettingsKey = string.Concat(XToolsRoot, StringResourceDecoder.Decrypt("", 59400));
        RootGeneralKey = string.Concat(XToolsRoot, StringResourceDecoder.Decrypt("", 59420));
        RootLegacyKey = string.Concat(RootSettingsKey, StringResourceDecoder.Decrypt("", 63280));
        // Appends the same decoded segment as RootSettingsKey, but to the current-version root.
        XToolsCurrentVersionGeneral = string.Concat(XToolsCurrentVersionRoot, StringResourceDecoder.Decrypt("", 59400));
        CurrentVersionSettingsKey = string.Concat(XToolsCurrentVersionRoot, StringResourceDecoder.Decrypt("", 63534));
        ProductRootKey = string.Concat(XToolsRoot, StringResourceDecoder.Decrypt("", 59870));
        CurrentVersionAltKey = string.Concat(XToolsCurrentVersionRoot, StringResourceDecoder.Decrypt("", 57564));
        CurrentVersionLegacyKey = string.Concat(XToolsCurrentVersionRoot, StringResourceDecoder.Decrypt("", 60488));
        ProductLanguageKey = string.Concat(ProductRootKey, StringResourceDecoder.Decrypt("", 63653));
        ProductLanguageSubKey = string.Concat(ProductLanguageKey, StringResourceDecoder.Decrypt("", 61708));
        InstallId = InstanceHolder0529.GetIdentifier(SingletonHolder0444.GetSource(Slot217.GetCurrent()));
    }

    public static CultureInfo Culture
    {
        get
        {
            if (s_CurrentUICulture == null)
            {
                // Only a null or empty cached name triggers a registry read; the default "" leaves
                // languageCulture null and sends control to the fallback below.
                if (string.IsNullOrEmpty(s_CurrentUICultureName))
                    s_CurrentUICultureName = ReadString(RegistryHive.Settings,
                                                        StringResourceDecoder.Decrypt("", 61577),
                                                        ActiveLanguageValueName,
                                                        "");

                CultureInfo languageCulture = null;

                try
                {
                    if (!string.IsNullOrEmpty(s_CurrentUICultureName))
                    {
                        // An unknown or malformed name makes the CultureInfo constructor throw;
                        // the catch logs it and the fallback below applies.
                        languageCulture = new CultureInfo(s_CurrentUICultureName);

                        // Neutral cultures are kept as parsed; specific ones are looked up again
                        // by their formatted name, and a null result from that lookup also reaches
                        // the fallback.
                        if (!languageCulture.IsNeutralCulture)
                            languageCulture = SelfInstanceHolder093.GetCulture(CultureNameFormatter.GetName(languageCulture));
                    }
                }
                catch (Exception ex1)
                {
                    SingletonHolder0275.LogException(ex1);
                }

                if (languageCulture == null)
                    languageCulture = SelfInstanceHolder367.GetParentOrDefaultCulture(CultureInfo.InstalledUICulture);

                // Whichever culture was chosen is turned into a specific one before caching,
                // unless the check already accepts it as such.
                s_CurrentUICulture = SelfInstanceHolder368.IsSpecificCulture(languageCulture)
                                         ? languageCulture
                                         : SelfInstanceHolder369.GetSpecificCulture(languageCulture);
            }

            return s_CurrentUICulture;
        }
        set
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            // Writes only the formatted name to the current user's hive; the cached culture is
            // left untouched, so the getter's result in this process stays the same.
            WriteString(RegistryHive.Settings, StringResourceDecoder.Decrypt("", 59531), ActiveLanguageValueName,
                        CultureNameFormatter.GetName(value));
        }
    }

    /// <summary>
    /// Returns the first non-null value found, or defaultValue when neither hive has the key or
    /// value, or when registry access throws. Example: a value present in both hives comes from the
    /// current user's.
    /// </summary>
    private static object ReadLocalMachineOrCurrentUserRegistryKeyValue(
        RegistryHive expectedPath, string subKeyPath, string valueName, object defaultValue = null)
    {
        // These argument checks sit outside the try, so null names reach the caller as exceptions
        // instead of being logged.
        if (subKeyPath == null!)
            throw new ArgumentNullException(nameof(subKeyPath));

        if (valueName == null!)
            throw new ArgumentNullException(nameof(valueName));

        try
        {
            RegistryKey[] xToolsRegistryHives = new[] { Registry.CurrentUser, Registry.LocalMachine };

            for (var hive = 0; hive < xToolsRegistryHives.Length; hive++)
            {
                // OpenSettingsKey opens read-only here and returns null for a missing key, which
                // the check below skips; the using disposes each opened key before the next hive
                // is tried or the method returns.
                using var registryKey = OpenSettingsKey(xToolsRegistryHives[hive], expectedPath, subKeyPath, false);

                if (registryKey != null!)
                {
                    var readValueOrNullObject = registryKey.GetValue(valueName);

                    if (readValueOrNullObject != null!)
                        return readValueOrNullObject;
                }
            }
        }
        catch (Exception ex)
        {
            SingletonHolder0275.LogException(ex);
        }

        return defaultValue;
    }

    /// <summary>
    /// Null arguments throw; other failures, such as a denied write, are logged and the value is
    /// not stored.
    /// </summary>
    private static void WriteCurrentUserRegistryKeyValue(RegistryHive expectedPath, string subKeyPath, string valueName, object value)
    {
        var expectedObject = value;
        if (subKeyPath == null!)
            throw new ArgumentNullException(nameof(subKeyPath));

        if (valueName == null!)
            throw new ArgumentNullException(nameof(valueName));

        if (expectedObject == null)
            throw new ArgumentNullException(nameof(expectedObject));

        try
        {
            // Opening as writable creates any missing keys on the path, so a first write needs no
            // setup.
            using var registryKey = OpenSettingsKey(Registry.CurrentUser, expectedPath, subKeyPath, true);

            if (registryKey != null!)
                registryKey.SetValue(valueName, expectedObject);
        }
        catch (Exception ex)
        {
            SingletonHolder0275.LogException(ex);
        }
    }

    /// <summary>
    /// Returns a key the caller must dispose. Example: RegistryHive.Gui with subKey "A" gives
    /// XToolsGui + "\A"; an empty subKey opens the base path itself, and an unmatched RegistryHive
    /// leaves the base empty.
    /// </summary>
    internal static RegistryKey OpenSettingsKey(RegistryKey registryHive, RegistryHive expectedPath, string subKey,
                                                bool asWritable)
    {
        if (registryHive == null!)
            throw new ArgumentNullException(nameof(registryHive));

        if (subKey == null!)
            throw new ArgumentNullException(nameof(subKey));

        var registryPath = expectedPath switch
        {
            RegistryHive.Settings => RootSettingsKey,
            RegistryHive.CurrentVersionSettings => CurrentVersionSettingsKey,
            RegistryHive.Gui => XToolsGui,
            RegistryHive.CurrentVersionRoot => XToolsCurrentVersionRoot,
            _ => string.Empty,
        };

        if (!string.IsNullOrEmpty(subKey))
            registryPath += @"\" + subKey;

        return asWritable ? registryHive.CreateSubKey(registryPath) : registryHive.OpenSubKey(registryPath);
    }

    public static bool ReadBool(RegistryHive expectedPath, string subKeyPath, string valueName, bool defaultValue = false)
    {
        var value = ReadLocalMachineOrCurrentUserRegistryKeyValue(expectedPath, subKeyPath, valueName, null);

        // Only a stored value whose text equals the decoded string exactly, by ordinal comparison,
        // yields true; any other stored value yields false, so defaultValue applies only when no
        // value is found.
        if (value != null)
            return string.Equals(value.ToString(), StringResourceDecoder.Decrypt("", 61131));

        return defaultValue;
    }

    public static string ReadString(RegistryHive expectedPath, string subKeyPath, string valueName, string defaultValue = "")
    {
        var value = ReadLocalMachineOrCurrentUserRegistryKeyValue(expectedPath, subKeyPath, valueName, null);

        if (value != null)
            return value.ToString();

        return defaultValue;
    }

    public static T ReadValue<T>(RegistryHive expectedPath, string subKeyPath, string valueName, T defaultValue = default)
        where T : struct
    {
        var value = ReadLocalMachineOrCurrentUserRegistryKeyValue(expectedPath, subKeyPath, valueName, null);

        if (value != null)
        {
            try
            {
                // Enum.IsDefined throws when T is not an enum or the stored value's type differs
                // from T's underlying type; such cases are logged and, like an undefined number,
                // give defaultValue.
                if (Enum.IsDefined(typeof(T), value))
                    return (T)Convert.ChangeType(value, Enum.GetUnderlyingType(typeof(T)));
            }
            catch (Exception ex)
            {
                SingletonHolder0384.LogError(ex, StringResourceDecoder.Decrypt("", 59055));
            }
        }

        return defaultValue;
    }

    public static int ReadInt(RegistryHive expectedPath, string subKeyPath, string valueName, int defaultValue = 0)
    {
        var value = ReadLocalMachineOrCurrentUserRegistryKeyValue(expectedPath, subKeyPath, valueName, null);

        // Parses the value's text with the current culture's integer rules; a DWORD written by
        // WriteInt round-trips, and unparsable text gives defaultValue.
        if (value != null && int.TryParse(value.ToString(), out var result))
            return result;

        return defaultValue;
    }

    public static double ReadDouble(RegistryHive expectedPath, string subKeyPath, string valueName, double defaultValue = 0d)
    {
        var value = ReadLocalMachineOrCurrentUserRegistryKeyValue(expectedPath, subKeyPath, valueName, null);

        // Parses with invariant culture and NumberStyles.Float to match WriteDouble: 2.5 is stored
        // as "2.5" and read back as 2.5 under any UI locale, while "2,5" fails and gives
        // defaultValue.
        if (value != null && double.TryParse(value.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out var result))
            return result;

        return defaultValue;
    }

    public static byte[] ReadBytes(RegistryHive expectedPath, string subKeyPath, string valueName, byte[] defaultValue = null)
    {
        var value = ReadLocalMachineOrCurrentUserRegistryKeyValue(expectedPath, subKeyPath, valueName, null);

        if (value == null)
            return defaultValue;

        // A value present but not a byte array yields null rather than defaultValue.
        return value as byte[];
    }

    public static void WriteBool(RegistryHive expectedPath, string subKeyPath, string valueName, bool value)
    {
        // Booleans are stored as one of two decoded strings rather than as a number.
        WriteCurrentUserRegistryKeyValue(expectedPath, subKeyPath, valueName,
                                         value ? StringResourceDecoder.Decrypt("", 59447) : StringResourceDecoder.Decrypt("", 59660));
    }

    public static void WriteString(RegistryHive expectedPath, string subKeyPath, string valueName, string value)
    {
        WriteCurrentUserRegistryKeyValue(expectedPath, subKeyPath, valueName, value);
    }

    public static void WriteValue<T>(RegistryHive expectedPath, string subKeyPath, string valueName, T value)
        where T : struct
    {
        // Stores the enum's underlying number; RegistryKey.SetValue writes an Int32 as a DWORD and
        // other numeric types as strings, so the value's registry type depends on the enum's base
        // type.
        var underlyingValue = Convert.ChangeType(value, Enum.GetUnderlyingType(typeof(T)));
        WriteCurrentUserRegistryKeyValue(expectedPath, subKeyPath, valueName, underlyingValue);
    }

    public static void WriteInt(RegistryHive expectedPath, string subKeyPath, string valueName, int value)
    {
        WriteCurrentUserRegistryKeyValue(expectedPath, subKeyPath, valueName, value);
    }

    public static void WriteDouble(RegistryHive expectedPath, string subKeyPath, string valueName, double value)
    {
        WriteCurrentUserRegistryKeyValue(expectedPath, subKeyPath, valueName, value.ToString(CultureInfo.InvariantCulture));
    }

    public static void WriteBytes(RegistryHive expectedPath, string subKeyPath, string valueName, byte[] value)
    {
        WriteCurrentUserRegistryKeyValue(expectedPath, subKeyPath, valueName, value);
    }
}
