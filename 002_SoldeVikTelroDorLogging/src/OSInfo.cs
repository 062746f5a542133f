/*
 * Queries WMI's Win32_OperatingSystem class for the OS caption, version, service pack numbers and
 * architecture, and keeps the answer in a static instance that Logger uses for its log header. The
 * instance is built on first access to Instance. A failed query returns null, which is not stored,
 * so each later access runs the query again. The properties have private setters and are filled
 * only by Create.
 */
namespace SoldeVik.TelroDor.Logging
{
    using System;
    using System.Management;
    using System.Reflection;

    [Obfuscation(Feature = "string encryption")]
    [Obfuscation(Feature = "renaming")]
    public sealed class OSInfo
    {
        /// <summary>
        /// These constants serve both as the column list of the WMI query and as the keys read from
        /// each result row.
        /// </summary>
        private const string CaptionPropertyName = "Caption";

        private const string VersionPropertyName = "Version";

        private const string BuildNumberPropertyName = "BuildNumber";

        private const string ServicePackMajorPropertyName = "ServicePackMajorVersion";

        private const string ServicePackMinorPropertyName = "ServicePackMinorVersion";

        private const string OSArchitecturePropertyName = "OSArchitecture";

        private static OSInfo _instance;

        private OSInfo()
        {
        }

        public string Caption
        {
            get;
            private set;
        }

        public string Version
        {
            get;
            private set;
        }

        public ushort ServicePackMajorVersion
        {
            get;
            private set;
        }

        public ushort ServicePackMinorVersion
        {
            get;
            private set;
        }

        public string OSArchitecture
        {
            get;
            private set;
        }

        /// <summary>
        /// Because ?? tests for null, a failed Create is not remembered and is retried on the next
        /// access.
        /// </summary>
        public static OSInfo Instance => _instance ?? (_instance = Create());

        private static OSInfo Create()
        {
            try
            {
                // If the query returns no rows, an instance is still built with null strings and
                // zero service packs. Logger then sees an empty caption and uses its fallback.
                string caption = null;
                string version = null;
                string osArchitecture = null;
                ushort servicePackMajor = 0;
                ushort servicePackMinor = 0;

                // The query text is "SELECT Caption, Version, BuildNumber,
                // ServicePackMajorVersion, ServicePackMinorVersion, OSArchitecture FROM
                // Win32_OperatingSystem".
                using (
                    var searcher = new ManagementObjectSearcher(
                        "SELECT " +
                        string.Join(
                            ", ",
                            new [] { CaptionPropertyName, VersionPropertyName, BuildNumberPropertyName, ServicePackMajorPropertyName, ServicePackMinorPropertyName, OSArchitecturePropertyName }) +
                        " FROM Win32_OperatingSystem"))
                {
                    // Only the first returned row is read; break stops after it.
                    foreach (ManagementBaseObject os in searcher.Get())
                    {
                        using (os)
                        {
                            // Convert turns a null property into an empty string, or into 0 for
                            // the service-pack numbers.
                            caption = Convert.ToString(os[CaptionPropertyName]);
                            version = Convert.ToString(os[VersionPropertyName]);
                            osArchitecture = Convert.ToString(os[OSArchitecturePropertyName]);
                            servicePackMajor = Convert.ToUInt16(os[ServicePackMajorPropertyName]);
                            servicePackMinor = Convert.ToUInt16(os[ServicePackMinorPropertyName]);
                            break;
                        }
                    }
                }

                return new OSInfo
                       {
                           Caption = caption, 
                           Version = version, 
                           OSArchitecture = osArchitecture, 
                           ServicePackMajorVersion = servicePackMajor, 
                           ServicePackMinorVersion = servicePackMinor 
                       };
            }
            catch
            {
                // Any exception from the query or the conversions makes Instance yield null.
                return null;
            }
        }
    }
}
