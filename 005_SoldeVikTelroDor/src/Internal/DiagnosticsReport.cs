/*
 * Gathers diagnostic name/value pairs about the SoldeVik TelroDor product, the ArcGIS Pro host and
 * the local machine. It reads them from the registry, file version resources, ArcGIS licensing and
 * editing settings, two kernel32 calls and the output of a docker process. Each nested class
 * exposes read-only properties, most of which catch their own failures and return null or a
 * fallback text. A collector method then places those properties into a dictionary keyed by the
 * class's public label constants. GetProductInfo, GetCombinedProperties and GetSystemProperties
 * drop null or empty values, so callers only see facts that could actually be read.
 */
using ArcGIS.Core.Licensing;
using ArcGIS.Desktop.Core;
using Microsoft.Win32;
using System.Collections.Generic;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Versioning = System.Diagnostics.FileVersionInfo;

namespace SoldeVik.TelroDor.Internal
{
    internal static partial class DiagnosticsReport
    {
        /// <summary>
        /// Product facts for the add-in itself: its file version, its registered install folder and
        /// the licensing details reported by ProductLicense.
        /// </summary>
        public static class SoldeVikInfo
        {
            /// <summary>
            /// Base registry path under HKEY_LOCAL_MACHINE; the two-part product version is
            /// appended directly to it, with no separator, to form the per-version key.
            /// </summary>
            private const string SOLDEVIK_KEY = @"Software\SoldeVik\TelroDor";
            /// <summary>
            /// Name of the registry value, inside the per-version key, that holds the install
            /// folder.
            /// </summary>
            private const string INSTALL_DIR = "InstallDir";

            /// <summary>
            /// Public label constants are used as dictionary keys by GetProductInfo, so each must
            /// stay distinct or the dictionary initializer throws on the duplicate key.
            /// </summary>
            public const string ProductKey = "Product";
            public const string VERSION = "Version";
            public const string InstallDirectoryKey = "Installation directory";
            public const string UserKey = "User";
            public const string CompanyKey = "Company";
            public const string ActivationHostIdKey = "Activation Host ID";
            public const string ComputerHostIdKey = "Computer Host ID";

            /// <summary>
            /// Reported under the ProductKey label in GetProductInfo, even though the property name
            /// says install directory.
            /// </summary>
            public static string InstallDirectory => ProductLicense.Instance.Product;

            /// <summary>
            /// Version of the executing assembly's file, built from the file version resource's
            /// major, minor and build parts; the revision part is discarded.
            /// </summary>
            public static Version ProductVersion
            {
                get
                {
                    try
                    {
                        var fileName = Assembly.GetExecutingAssembly().Location;

                        // Location can point to a missing file, or be empty, for assemblies not
                        // loaded from disk, so the file is checked before reading its version
                        // resource.
                        if (File.Exists(fileName))
                        {
                            var v = Versioning.GetVersionInfo(fileName);

                            return new Version(v.FileMajorPart, v.FileMinorPart, v.FileBuildPart);
                        }
                    }
                    catch
                    { }

                    // Reached when the file is absent or reading the version resource throws;
                    // callers treat null as an unknown version.
                    return null;
                }
            }

            /// <summary>
            /// Install folder recorded in the registry for the current two-part version, for
            /// example version 2.4.17 opens HKLM Software\SoldeVik\TelroDor2.4\ and reads
            /// InstallDir.
            /// </summary>
            public static string RegisteredInstallDirectory
            {
                get
                {
                    try
                    {
                        var currentVersion = ProductVersion;
                        // Without a known version the per-version key cannot be named, so the
                        // property falls through and returns null.
                        if (currentVersion != null)
                        {
                            using (var regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SOLDEVIK_KEY + currentVersion.ToString(2) + @"\"))
                            {
                                // A missing key yields a null value here instead of an exception,
                                // so a missing key and a missing InstallDir value are treated the
                                // same.
                                var value = !ReferenceEquals(regKey, null) ? regKey.GetValue(INSTALL_DIR) as string : null;

                                // Returns an empty string, not null, when the key or value is
                                // absent; GetProductInfo filters both out anyway.
                                return value ?? @"";
                            }
                        }
                    }
                    catch
                    { }

                    // Null signals either an unknown product version or a registry access failure,
                    // such as a security exception.
                    return null;
                }
            }

            public static string UserName => ProductLicense.Instance.UserName;

            public static string CompanyName => ProductLicense.Instance.CompanyName;

            public static string ActivationHostId => ProductLicense.Instance.HostId;

            public static string ComputerHostId => ProductLicense.GetComputerHostId();

            /// <summary>
            /// Builds the product section of the report and keeps only entries whose value is
            /// neither null nor empty.
            /// </summary>
            public static IDictionary<string, string> GetProductInfo()
            {
                var version = ProductVersion;
                // The three-part constructor used by ProductVersion always sets Build, so this
                // normally yields three parts, for example 2.4.17 gives "2.4.17"; the two-part
                // branch covers a Version whose Build is undefined (-1).
                var versionStr = version != null ? version.ToString(version.Build >= 0 ? 3 : 2) : null;

                var registryDictionary = new Dictionary<string, string>
                {
                    { ProductKey, InstallDirectory },
                    { VERSION, versionStr },
                    { InstallDirectoryKey, RegisteredInstallDirectory },
                    { UserKey, UserName },
                    { CompanyKey, CompanyName },
                    { ActivationHostIdKey, ActivationHostId },
                    { ComputerHostIdKey, ComputerHostId },
                };

                // Filtering happens after the initializer, so every property getter still runs
                // even if its value is later dropped.
                return registryDictionary.Where(a => !string.IsNullOrEmpty(a.Value)).ToDictionary(a => a.Key, a => a.Value);
            }
        }

        public static partial class ArcGISProInfo
        {
            /// <summary>
            /// Registry path of ArcGIS Pro, opened from HKEY_CURRENT_USER or HKEY_LOCAL_MACHINE
            /// depending on IsPerUserInstallation.
            /// </summary>
            private const string ARCGIS_PRO_QTKEY = @"Software\ESRI\ArcGISPro";
            private const string ESRI_QTKEY = @"Software\ESRI";
            /// <summary>
            /// Add-in folder subkey under the ArcGIS Pro key; it is read by GetAddInFolders for
            /// both machine and user hives.
            /// </summary>
            private const string ADDIN_REGKEY_PRE25 = @"Settings\Add-In Folders";
            private const string ADDINFOLDERS_REGKEY_POST25 = @"Settings\AddinFolders";
            /// <summary>
            /// Configuration folder subkey under the ArcGIS Pro key, read by
            /// GetConfigurationFolders.
            /// </summary>
            private const string FOLDERS_REGKEY_POST25 = @"Settings\Configuration Folders";
            private const string PRODUCT_NAME = @"ProductName";
            private const string BUILD_NUMBER = @"BuildNumber";
            private const string VERSION = @"Version";
            private const string DIR = @"InstallDir";
            private const string PRODUCT_LANGUAGE = @"ProductLanguage";
            private const string UI_LANGUAGE = @"ARCGISPRO_UILANGID";

            /// <summary>
            /// Public label constants are the keys of the dictionaries merged by
            /// GetCombinedProperties; they must all differ or ToDictionary throws there.
            /// </summary>
            public const string PRODUCT = @"Product";
            public const string VERSION_S = @"Version";
            public const string INSTALLATION_DIRECTORY = @"Installation directory";
            public const string PRODUCT_LANGUAGE_S = @"Product language";
            public const string DisplayLanguageKey = @"Display language";
            public const string LICENSE_LEVEL = @"License level";
            public const string LICENSE_EXPIRATION_DATE = @"License expiration date";
            public const string EDITING_REQUIRED = @"Editing enabled required";
            public const string EDITING_ENABLED = @"Editing enabled";
            public const string CONFIGURATION_FOLDERS = @"Configuration folders";
            public const string PluginFoldersKey = @"Plugin folders";
            public const string ADDIN_FOLDERS = @"Add-in folders";
            public const string INSTALLED_ADDINS = @"Installed Add-ins";

            /// <summary>
            /// Product name text from the ArcGIS Pro registry key, or null when the key, the value
            /// or registry access is unavailable.
            /// </summary>
            public static string ProductName
            {
                get
                {
                    try
                    {
                        using (var regKey = OpenArcGISProKey())
                        {
                            var name = regKey?.GetValue(@"ProductName");

                            return name == null ? null : name.ToString();
                        }
                    }
                    catch
                    {
                        return null;
                    }
                }
            }

            /// <summary>
            /// Combines the Version value with the optional BuildNumber value, for example Version
            /// "3.2" and BuildNumber "49743" give "3.2.49743", while Version "3.2" alone gives
            /// "3.2".
            /// </summary>
            public static string ProductVersion
            {
                get
                {
                    try
                    {
                        using (var regKey = OpenArcGISProKey())
                        {
                            var text = regKey?.GetValue(@"Version") as string;
                            if (text == null)
                                return null;

                            // Version.Parse throws on text with fewer than two parts or
                            // non-numeric parts; the catch below then turns that into the fallback
                            // message.
                            var version = Version.Parse(text);
                            var build = regKey?.GetValue(BUILD_NUMBER) as string;

                            if (build != null)
                                version = new Version(version.Major, version.Minor, int.Parse(build));

                            return version.ToString(build != null ? 3 : 2);
                        }
                    }
                    catch
                    {
                        // Unlike the sibling properties, a failure yields a readable message
                        // instead of null, so the Version entry stays in the combined report.
                        return "Can't check patch version!";
                    }
                }
            }

            /// <summary>
            /// Install folder of ArcGIS Pro as stored in the InstallDir value, converted with
            /// ToString whatever its registry type.
            /// </summary>
            public static string InstallDirectory
            {
                get
                {
                    try
                    {
                        using (var regKey = OpenArcGISProKey())
                        {
                            object pro = regKey?.GetValue(@"InstallDir");
                            return pro == null ? null : pro.ToString();
                        }
                    }
                    catch
                    {
                        return null;
                    }
                }
            }

            /// <summary>
            /// Installed product language, converted to a readable form by FormatLanguage.
            /// </summary>
            public static string ProductLanguage
            {
                get
                {
                    try
                    {
                        using (var regKey = OpenArcGISProKey())
                        {
                            object lang = regKey?.GetValue(@"ProductLanguage");

                            return lang == null ? null : FormatLanguage(lang.ToString());
                        }
                    }
                    catch
                    {
                        return null;
                    }
                }
            }

            /// <summary>
            /// User interface language taken from the current user's environment variables in the
            /// registry, not from the ArcGIS Pro key.
            /// </summary>
            public static string DisplayLanguage
            {
                get
                {
                    try
                    {
                        using (var regKey = Registry.CurrentUser.OpenSubKey(@"Environment"))
                        {
                            object lang = regKey?.GetValue(@"ARCGISPRO_UILANGID");

                            return lang == null ? null : FormatLanguage(lang.ToString());
                        }
                    }
                    catch
                    {
                        return null;
                    }
                }
            }

            /// <summary>
            /// Text form of the ArcGIS license level enum value; no exception handling here, so a
            /// failure in LicenseInformation reaches the caller.
            /// </summary>
            public static string LicenseLevel => LicenseInformation.Level.ToString();

            public static string LicenseExpiration
            {
                get
                {
                    // Get all the license codes defined in the System
                    // and search for the license code that has the most license period remaining
                    DateTime? latest = null;

                    // Codes with no expiration date return no value and are skipped; when every
                    // code lacks a date the fallback text below is returned.
                    foreach (var code in Enum.GetValues<LicenseCodes>())
                    {
                        var expiration = LicenseInformation.GetExpirationDate(code);

                        if (expiration.HasValue && (!latest.HasValue || expiration.Value > latest.Value))
                            latest = expiration;
                    }

                    // The format string fixes slashes and digit order, so the date looks the same
                    // in every culture.
                    return latest.HasValue ? latest.Value.ToString(@"yyyy/MM/dd") : "expired or not valid";
                }
            }

            /// <summary>
            /// Opens the ArcGIS Pro key read-only from the hive chosen by IsPerUserInstallation. It
            /// returns null when the key is missing or opening throws, and the caller must dispose
            /// the key it gets.
            /// </summary>
            private static RegistryKey OpenArcGISProKey()
            {
                try
                {
                    if (IsPerUserInstallation)
                        return Microsoft.Win32.Registry.CurrentUser.OpenSubKey(ARCGIS_PRO_QTKEY, false);

                    return Microsoft.Win32.Registry.LocalMachine.OpenSubKey(ARCGIS_PRO_QTKEY, false);
                }
                catch
                {
                    return null;
                }
            }

            /// <summary>
            /// True only when the current-user key opened here exists and has a non-null default
            /// value; a failure to open it or read it is treated as false.
            /// </summary>
            private static bool IsPerUserInstallation
            {
                get
                {
                    try
                    {
                        using (var regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("", false))
                        {
                            if (regKey?.GetValue("") != null)
                                return true;
                        }
                    }
                    catch
                    { }

                    return false;
                }
            }

            /// <summary>
            /// Turns a language identifier into readable text. Numeric input such as "1033" becomes
            /// "1033 (en-US)", a culture name becomes that culture's display name, and unknown
            /// cultures return the input unchanged.
            /// </summary>
            private static string FormatLanguage(string language)
            {
                if (!string.IsNullOrEmpty(language))
                {
                    try
                    {
                        // Leading and trailing spaces are allowed, so registry text such as " 1033
                        // " is still read as a numeric LCID.
                        if (!int.TryParse(language, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, CultureInfo.InvariantCulture, out var lcid))
                            return CultureInfo.GetCultureInfo(language).DisplayName ?? "";

                        return $"{lcid} ({CultureInfo.GetCultureInfo(lcid).Name})";
                    }
                    catch (ArgumentOutOfRangeException)
                    { }
                    catch (CultureNotFoundException)
                    { }
                }

                // Also returns null or empty input unchanged, so callers can pass registry text
                // straight through.
                return language;
            }

            /// <summary>
            /// Core ArcGIS Pro section; values may be null here because filtering is left to
            /// GetCombinedProperties.
            /// </summary>
            public static IReadOnlyDictionary<string, string> GetArcGISProProperties()
            {
                return new Dictionary<string, string>
                {
                    { PRODUCT, ProductName },
                    { VERSION_S, ProductVersion },
                    { INSTALLATION_DIRECTORY, InstallDirectory },
                    { PRODUCT_LANGUAGE_S, ProductLanguage },
                    { DisplayLanguageKey, DisplayLanguage },
                    { LICENSE_LEVEL, LicenseLevel },
                    { LICENSE_EXPIRATION_DATE, LicenseExpiration },
                };
            }

            /// <summary>
            /// Reports two flags as "True" or "False": whether editing from the Edit tab is enabled
            /// in the application options, and whether the current project has editing enabled.
            /// </summary>
            public static IReadOnlyDictionary<string, string> GetEditingStatus()
            {
                var status = new Dictionary<string, string>();

                var enabled = ApplicationOptions.EditingOptions.EnableEditingFromEditTab;
                status.Add(EDITING_REQUIRED, enabled.ToString());

                // With no open project the null-conditional gives null, which the comparison turns
                // into false.
                enabled = Project.Current?.IsEditingEnabled == true;
                status.Add(EDITING_ENABLED, enabled.ToString());

                return status;
            }

            /// <summary>
            /// Collects folder paths stored as value names, not value data, under
            /// keyPath\subKeyPath of each root in the given order. Only names that resolve to
            /// existing directories are kept. Duplicates across roots are kept, and an exception in
            /// one root discards only that root's folders.
            /// </summary>
            private static string[] GetFolders(RegistryKey[] roots, string keyPath, string subKeyPath)
            {
                var folders = new List<string>();

                foreach (var root in roots)
                {
                    try
                    {
                        using (var key = root.OpenSubKey(keyPath, false))
                        {
                            if (key != null)
                            {
                                using (var subKey = key.OpenSubKey(subKeyPath, false))
                                {
                                    if (subKey != null)
                                        folders.AddRange(subKey.GetValueNames().Where(a => !string.IsNullOrEmpty(a)).Select(a => Path.GetFullPath(a)).Where(a => Directory.Exists(a)));
                                }
                            }
                        }
                    }
                    catch
                    { /* ignore */ }
                }

                return folders.ToArray();
            }

            /// <summary>
            /// Machine-wide folders come first, then the current user's.
            /// </summary>
            public static string[] GetAddInFolders()
            {
                return GetFolders(new[] { Microsoft.Win32.Registry.LocalMachine, Microsoft.Win32.Registry.CurrentUser }, ARCGIS_PRO_QTKEY, ADDIN_REGKEY_PRE25);
            }

            /// <summary>
            /// Groups plugin folders by configuration subkey name, merging machine and user hives
            /// under the same name and removing duplicates within each group.
            /// </summary>
            public static IReadOnlyDictionary<string, string[]> GetAddInFolderMap()
            {
                var folders = new Dictionary<string, List<string>>();

                foreach (var root in new[] { Microsoft.Win32.Registry.LocalMachine, Microsoft.Win32.Registry.CurrentUser })
                {
                    try
                    {
                        using (var configurationFolders = root.OpenSubKey(@"Software\ESRI\ArcGISPro\Settings\Configuration Folders", false))
                        {
                            if (configurationFolders != null)
                            {
                                foreach (var n in configurationFolders.GetSubKeyNames())
                                {
                                    // Regex.Match finds the pattern anywhere in the name, so any
                                    // subkey whose name contains Path_V2 is accepted.
                                    if (!Regex.Match(n, "Path_V2").Success)
                                        continue;

                                    // Check plugin path
                                    using (var pluginFolders = configurationFolders.OpenSubKey(n + "", false))
                                    {
                                        if (!ReferenceEquals(pluginFolders, null))
                                        {
                                            var validPluginFolders = pluginFolders.GetValueNames().Where(a => !string.IsNullOrEmpty(a)).Select(a => Path.GetFullPath(a)).Where(a => Directory.Exists(a)).ToArray();

                                            // The list is created only the first time a subkey
                                            // name appears, so the second hive's folders are
                                            // appended to the first hive's.
                                            if (!folders.ContainsKey(n))
                                                folders[n] = [];

                                            folders[n].AddRange(validPluginFolders);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch
                    { /* ignore */ }
                }

                // Distinct runs per group only; the same folder can still appear under two
                // different subkey names.
                return folders.ToDictionary(a => a.Key, a => a.Value.Distinct().ToArray());
            }

            /// <summary>
            /// Configuration folders listed under the ArcGIS Pro key, machine hive first and then
            /// user hive.
            /// </summary>
            public static string[] GetConfigurationFolders()
            {
                return GetFolders(new[] { Microsoft.Win32.Registry.LocalMachine, Microsoft.Win32.Registry.CurrentUser }, ARCGIS_PRO_QTKEY, FOLDERS_REGKEY_POST25);
            }

            /// <summary>
            /// Turns each folder list into one newline-separated value. An empty list becomes null,
            /// so GetCombinedProperties drops that entry.
            /// </summary>
            private static IReadOnlyDictionary<string, string> GetFolders()
            {
                var addInFolders = GetAddInFolders();
                // Plugin folders from all groups are flattened and de-duplicated, so a folder
                // listed under several subkeys appears once.
                var pluginFolders = GetAddInFolderMap().Values.SelectMany(a => a).Distinct().ToArray();
                var configurationFolders = GetConfigurationFolders();

                return new Dictionary<string, string>
                {
                    { ADDIN_FOLDERS, addInFolders.Length == 0 ? null : string.Join(Environment.NewLine, addInFolders) },
                    { PluginFoldersKey, pluginFolders.Length == 0 ? null : string.Join(Environment.NewLine, pluginFolders) },
                    { CONFIGURATION_FOLDERS, configurationFolders.Length == 0 ? null : string.Join(Environment.NewLine, configurationFolders) },
                };
            }

            /// <summary>
            /// Places the installed add-ins, one per line, under a single key; when
            /// GetInstalledAddIns returns null the value is null and the entry is dropped later.
            /// </summary>
            private static IReadOnlyDictionary<string, string> GetInstalledAddInsProperties()
            {
                var addIns = GetInstalledAddIns();

                return new Dictionary<string, string>
                {
                    { INSTALLED_ADDINS, addIns != null ? string.Join(Environment.NewLine, addIns.Select(a => a.ToString())) : null },
                };
            }

            /// <summary>
            /// Major.minor.build of the entry assembly's file version, for example "3.2.49743";
            /// Assembly.GetEntryAssembly can return null, which would throw here.
            /// </summary>
            public static string GetExecutableVersion()
            {
                var info = Versioning.GetVersionInfo(Assembly.GetEntryAssembly().Location);

                return $"{info.FileMajorPart}.{info.FileMinorPart}.{info.FileBuildPart}";
            }

            /// <summary>
            /// Merges all ArcGIS Pro sections into one dictionary, drops null or empty values and
            /// relies on the label constants being distinct so ToDictionary does not throw.
            /// </summary>
            public static IDictionary<string, string> GetCombinedProperties()
            {
                return GetArcGISProProperties()
                    .Concat(GetEditingStatus())
                    .Concat(GetFolders())
                    .Concat(GetInstalledAddInsProperties())
                    .Where(a => !string.IsNullOrEmpty(a.Value))
                    .ToDictionary(a => a.Key, a => a.Value);
            }
        }

        /// <summary>
        /// Operating system, hardware and runtime facts, plus async values parsed from the output
        /// of a docker process.
        /// </summary>
        public static class SystemInfo2
        {
            private const string REG_OFFICE_KEY = @"Software\Microsoft\Office";
            private const string HW_DESCRIPTION_KEY = @"Hardware\Description\System\CentralProcessor\0";
            private const string HW_DESCRIPTION_PROC_KEY = @"ProcessorNameString";

            /// <summary>
            /// Label constants used as keys by GetSystemProperties; they must stay distinct.
            /// </summary>
            public const string OS_VERSION = @"OS version";
            public const string ServicePackKey = @"Service pack";
            public const string SystemTypeKey = @"System type";
            public const string UserKey = @"User";
            public const string COMPUTER = @"Computer";
            public const string LocaleKey = @"Locale";
            public const string DotNetVersionKey = @".NET version";
            public const string OfficeVersionKey = @"MS Office version";
            public const string RAM = @"RAM";
            public const string CpuKey = @"CPU";

            /// <summary>
            /// Name and display version joined as "name (version)", with "?" in place of either
            /// part that is null.
            /// </summary>
            public static string OsDescription
            {
                get
                {
                    var name = OperatingSystemInfo.Current.ProductName ?? @"?";
                    var version = OperatingSystemInfo.Current.DisplayVersion ?? @"?";

                    return string.Concat(name, @" (", version, @")");
                }
            }

            /// <summary>
            /// Major and minor version reduced to the shortest form: 10.0 gives "10", 6.1 gives
            /// "6.1", and 0.0 gives null as an unknown version.
            /// </summary>
            public static string WindowsVersion
            {
                get
                {
                    var major = OperatingSystemInfo.Current.MajorVersion;
                    var minor = OperatingSystemInfo.Current.MinorVersion;
                    var version = Version.Parse($"{major}.{minor}");

                    return version != new Version(0, 0) ? version.ToString(version.Minor != 0 ? 2 : 1) : null;
                }
            }

            /// <summary>
            /// An empty string here is dropped by GetSystemProperties, so a missing service pack
            /// produces no entry.
            /// </summary>
            public static string ServicePack => OperatingSystemInfo.Current.ServicePack ?? @"";

            /// <summary>
            /// Architecture of the operating system, not of the current process.
            /// </summary>
            public static string SystemType => RuntimeInformation.OSArchitecture.ToString();

            public static string ComputerName => Environment.MachineName;

            /// <summary>
            /// System default locale shown as the LCID plus culture name, for example 1033 gives
            /// "1033 (en-US)", or null when the native call or the culture lookup fails.
            /// </summary>
            public static string LocaleName
            {
                get
                {
                    string text;

                    try
                    {
                        var lcid = NativeMethods.GetSystemDefaultLCID();
                        var culture = CultureInfo.GetCultureInfo(lcid);

                        text = string.Format(@"{0} ({1})", lcid, culture.Name);
                    }
                    catch
                    {
                        text = null;
                    }

                    return text;
                }
            }

            public static Version DotNetVersion => Environment.Version;

            /// <summary>
            /// Highest Office version found among the subkey names under the user's Office key, for
            /// example subkeys "15.0", "16.0" and "Common" give "16.0".
            /// </summary>
            public static string OfficeVersion
            {
                get
                {
                    try
                    {
                        using (var rootKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office"))
                        {
                            if (rootKey is null)
                                return null;

                            System.Version version = null;

                            foreach (var subKeyName in rootKey.GetSubKeyNames())
                            {
                                // Names that are not version numbers, such as "Common", fail
                                // TryParse and are skipped.
                                if (System.Version.TryParse(subKeyName, out var subVersion))
                                {
                                    // Only the major part is compared, so among names sharing a
                                    // major number the first one enumerated is kept.
                                    if (version is null || subVersion.Major > version.Major)
                                        version = subVersion;
                                }
                            }

                            var text = version?.ToString();

                            return text;
                        }
                    }
                    catch
                    {
                        // Ignore...
                    }

                    return null;
                }
            }

            /// <summary>
            /// GetPhysicallyInstalledSystemMemory reports kilobytes; dividing by 1024 * 1024 gives
            /// gigabytes, for example 16777216 KB gives 16.0, which GetSystemProperties prints with
            /// a GB suffix.
            /// </summary>
            public static double? TotalMemoryMb
            {
                get
                {
                    try
                    {
                        if (NativeMethods.GetPhysicallyInstalledSystemMemory(out var value))
                            return (double)value / (1024 * 1024);
                    }
                    catch
                    {
                        // Ignore...
                    }

                    // Null when the call reports failure or throws, for example because the entry
                    // point is absent.
                    return null;
                }
            }

            /// <summary>
            /// Name string of processor 0 from the hardware description key; only the first
            /// processor is read.
            /// </summary>
            public static string ProcessorName
            {
                get
                {
                    try
                    {
                        using (var cpuDescription = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Hardware\Description\System\CentralProcessor\0"))
                        {
                            var cpu = !ReferenceEquals(cpuDescription, null) ? cpuDescription.GetValue(@"ProcessorNameString") : null as object;

                            return cpu != null ? cpu.ToString() : null;
                        }
                    }
                    catch
                    {
                        return null;
                    }
                }
            }

            /// <summary>
            /// Memory is read once into a local so the same value is both tested and formatted.
            /// </summary>
            public static IDictionary<string, string> GetSystemProperties()
            {
                var memory = TotalMemoryMb;

                var systemDictionary = new Dictionary<string, string>
                {
                    { OS_VERSION, OsDescription },
                    { ServicePackKey, ServicePack },
                    { SystemTypeKey, SystemType },
                    { UserKey, Environment.UserName },
                    { COMPUTER, ComputerName },
                    { LocaleKey, LocaleName },
                    { DotNetVersionKey, DotNetVersion.ToString() },
                    { OfficeVersionKey, OfficeVersion },
                    { RAM, memory.HasValue ? memory.Value.ToString(@"0.0") + @" GB" : null },
                    { CpuKey, ProcessorName },
                };

                // Removes null and empty values, such as a missing Office version or an empty
                // service pack.
                return systemDictionary.Where(a => !string.IsNullOrEmpty(a.Value)).ToDictionary(a => a.Key, a => a.Value);
            }

            /// <summary>
            /// Each access builds a new deferred value, which awaits the shared ProcessInfo
            /// dictionary and joins two looked-up values as "caption (version)", with empty text
            /// for any missing value.
            /// </summary>
            public static IValueAsync<string> OsVersionTask => DeferredFactory.Create<string>(async () =>
            {
                var info = await ProcessInfo;

                var caption = info.GetValueOrDefault("") ?? "";
                var version = info.GetValueOrDefault("") ?? "";

                return string.Concat(caption, @" (", version, @")");
            }, true);

            /// <summary>
            /// Missing parts default to "0", so absent data gives 0.0 and a null result; text that
            /// is not a number makes Version.Parse throw inside the deferred value.
            /// </summary>
            public static IValueAsync<string> OfficeVersionTask => DeferredFactory.Create<string>(async () =>
            {
                var info = await ProcessInfo;

                var major = info.GetValueOrDefault("");
                var minor = info.GetValueOrDefault("");
                var version = Version.Parse(string.Concat(major ?? "0", ".", minor ?? "0"));

                return version != new Version(0, 0) ? version.ToString(version.Minor != 0 ? 2 : 1) : null;
            }, true);

            /// <summary>
            /// Returns the looked-up value, or an empty string when it is missing.
            /// </summary>
            public static IValueAsync<string> CpuInfoTask => DeferredFactory.Create<string>(async () =>
            {
                var info = await ProcessInfo;

                return info.GetValueOrDefault("") ?? "" ?? "";
            }, true);

            /// <summary>
            /// Runs "docker version" without a window and parses its standard output into a
            /// dictionary. The result is created once in this static field and awaited by all three
            /// task properties above.
            /// </summary>
            private static readonly IValueAsync<Dictionary<string, string>> ProcessInfo = DeferredFactory.Create<Dictionary<string, string>>(() =>
            {
                Task<Dictionary<string, string>> result;

                try
                {
                    var process = new Process
                    {
                        StartInfo = new ProcessStartInfo("docker")
                        {
                            Arguments = "version",
                            CreateNoWindow = true,
                            RedirectStandardOutput = true,
                            UseShellExecute = false,
                        },
                        EnableRaisingEvents = true,
                    };

                    // The completion source bridges the process's Exited event to the Task handed
                    // to awaiting callers.
                    var completionSource = new TaskCompletionSource<Dictionary<string, string>>();

                    // Exited is raised only because EnableRaisingEvents is set; the handler reads
                    // the whole output after the process ends.
                    process.Exited += (sender, e) =>
                    {
                        lock (completionSource)
                        {
                            try
                            {
                                // Splitting on both CR and LF leaves empty pieces between them,
                                // which are removed here.
                                var lines = process.StandardOutput.ReadToEnd().Split(Environment.NewLine.ToCharArray()).Where(a => !string.IsNullOrEmpty(a));

                                // Each line maps its first '='-separated piece to its last piece;
                                // a line without '=' maps to itself, and a repeated key makes
                                // ToDictionary throw into the catch below.
                                completionSource.SetResult(lines.Select(a => a.Split('=', StringSplitOptions.None)).ToDictionary(a => a.First(), a => a.Last()));
                            }
                            catch (Exception)
                            {
                                // Any parsing failure still completes the task, with an empty
                                // dictionary, so awaiting callers see missing values instead of an
                                // exception.
                                completionSource.TrySetResult(new Dictionary<string, string>());
                            }
                        }
                    };

                    // Start throws when the executable cannot be found or launched; the outer
                    // catch then supplies an already completed empty result.
                    process.Start();

                    result = completionSource.Task;
                }
                catch
                {
                    result = Task.FromResult(new Dictionary<string, string>());
                }

                return result;
            }, true);

            /// <summary>
            /// Win32 entry points used by TotalMemoryMb and LocaleName.
            /// </summary>
            internal static class NativeMethods
            {
                /// <summary>
                /// Returns false on failure, reporting the amount in kilobytes through the out
                /// parameter.
                /// </summary>
                [DllImport(@"kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
                public static extern bool GetPhysicallyInstalledSystemMemory(out long totalMemoryInKilobytes);

                /// <summary>
                /// Returns the system default locale identifier as an LCID.
                /// </summary>
                [DllImport(@"kernel32.dll")]
                public static extern int GetSystemDefaultLCID();
            }
        }
    }
}
