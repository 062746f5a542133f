/*
 * Collects a description of the running Windows installation through a WMI query of
 * Win32_OperatingSystem and exposes it as one lazily created shared object. The constructor is
 * private, so Instance is the only way to get an object: on first access it calls Create and
 * caches the result in a static field. Create reads the first result row into locals and copies
 * them into a new object only when the query finishes without an exception; otherwise it returns
 * null.
 */
using System;
using System.Management;
using Microsoft.Win32;

namespace SoldeVik.TelroDor.Logging
{
    /// <summary>
    /// Operating system info.
    /// </summary>
    public sealed class OSInfo
    {
        private const string CaptionPropertyName = "Caption";
        private const string VersionPropertyName = "Version";
        private const string BuildNumberPropertyName = "BuildNumber";
        private const string ServicePackMajorPropertyName = "ServicePackMajorVersion";
        private const string ServicePackMinorPropertyName = "ServicePackMinorVersion";
        private const string OSArchitecturePropertyName = "OSArchitecture";

        /// <summary>
        /// Stays null until the first successful Create, so a failed query is retried on the next
        /// Instance access.
        /// </summary>
        private static OSInfo _instance;

        private OSInfo()
        {
        }

        /// <summary>Gets the caption of the operating system.</summary>
        public string Caption { get; private set; }

        /// <summary>Gets the version of the operating system.</summary>
        public string Version { get; private set; }

        /// <summary>Gets service pack major version number.</summary>
        public ushort ServicePackMajorVersion { get; private set; }

        /// <summary>Gets service pack minor version number.</summary>
        public ushort ServicePackMinorVersion { get; private set; }

        /// <summary>Gets the architecture of the operating system (32-/64-bit).</summary>
        public string OSArchitecture { get; private set; }

        /// <summary>Shared instance of the OSInfo class that represents the current OS.</summary>
        public static OSInfo Instance
        {
            get
            {
                // Can return null when Create fails, so callers must check the result.
                return _instance ?? (_instance = OSInfo.Create());
            }
        }

        /// <summary>Creates and populates an OSInfo object describing the current operating system.</summary>
        private static OSInfo Create()
        {
            // These defaults remain when the query returns no rows, giving an object with null
            // strings and zero service pack numbers.
            string caption = null;
            string version = null;
            ushort servicePackMajor = 0;
            ushort servicePackMinor = 0;
            string osArchitecture = null;
            try
            {
                using (var searcher =
                    new ManagementObjectSearcher("SELECT " + string.Join(", ", new[] { CaptionPropertyName, VersionPropertyName, BuildNumberPropertyName, ServicePackMajorPropertyName, ServicePackMinorPropertyName, OSArchitecturePropertyName }) + " FROM Win32_OperatingSystem"))
                {
                    // Only the first row is read; the break leaves the loop after it.
                    foreach (var net in searcher.Get())
                    {
                        // Disposes each returned management object once its values have been
                        // copied.
                        using (net)
                        {
                        // A missing property value makes ToString throw, which the catch below
                        // turns into a null result.
                        caption = net[CaptionPropertyName].ToString();
                        version = net[VersionPropertyName].ToString();
                        osArchitecture = net[OSArchitecturePropertyName].ToString();
                        // Convert.ToUInt16 turns a null property value into 0.
                        servicePackMajor = Convert.ToUInt16(net[ServicePackMajorPropertyName]);
                        servicePackMinor = Convert.ToUInt16(net[ServicePackMinorPropertyName]);
                        }
                        break;
                    }
                }
            }
            catch
            {
                // Any failure, such as WMI being unavailable, yields null instead of a partly
                // filled object.
                return null;
            }
            OSInfo osInfo = new OSInfo();
            osInfo.Caption = caption;
            osInfo.Version = version;
            osInfo.OSArchitecture = osArchitecture;
            osInfo.ServicePackMajorVersion = servicePackMajor;
            osInfo.ServicePackMinorVersion = servicePackMinor;
            return osInfo;
        }
    }
}
