using System;
using System.Linq;
using System.Security.Permissions;
using System.Management;
using System.Security.Principal;


namespace SoldeVik.TelroDor.Logging
{
    /// <summary>
    /// Provides access to information about the operating system on which the application is running.
    /// </summary> 
    public sealed class OSInfo
    {
        private OSInfo() { }

        private const string CaptionPropertyName = "Caption";
        private const string VersionPropertyName = "Version";
        private const string BuildNumberPropertyName = "BuildNumber";
        private const string ServicePackMajorPropertyName = "ServicePackMajorVersion";
        private const string ServicePackMinorPropertyName = "ServicePackMinorVersion";
        private const string OSArchitecturePropertyName = "OSArchitecture";

        private static OSInfo _instance;
        /// <summary>
        /// Gets the current os information instance.
        /// </summary>
        public static OSInfo Instance
        { get { return _instance ?? (_instance = Create()); } }

        /// <summary>
        /// Gets the name of this operating system.
        /// </summary> 
        /// <value> The value of "Caption" property accessed from System.Management.ManagementObjectSearcher.</value>
        public string Caption { get; private set; }

        /// <summary>
        /// Gets the version string of this operating system.
        /// </summary> 
        /// <value> The value of "Version" property accessed from System.Management.ManagementObjectSearcher.</value>
        public string Version { get; private set; }

        /// <summary>
        /// Gets the major version number of the latest service pack installed on the computer. 
        /// </summary> 
        /// <value> The value of "ServicePackMajorVersion" property accessed from System.Management.ManagementObjectSearcher.</value>
        public UInt16 ServicePackMajorVersion { get; private set; }

        /// <summary>
        /// Gets the minor version number of the latest service pack installed on the computer. 
        /// </summary> 
        /// <value> The value of "ServicePackMinorVersion" property accessed from System.Management.ManagementObjectSearcher.</value>
        public UInt16 ServicePackMinorVersion { get; private set; }

        /// <summary>
        /// Gets the architecture of the operating system, as opposed to the processor.
        /// </summary> 
        /// <value> The value of "OSArchitecture" property accessed from System.Management.ManagementObjectSearcher.</value>
        public string OSArchitecture { get; private set; }

        private static OSInfo Create()
        {
            try
            {
                string caption = null;
                string version = null;
                UInt16 sp_major = 0;
                UInt16 sp_minor = 0;
                string archit = null;

                // The WMI query.
                string wmiQuery = "SELECT "
                    + string.Join(", ", CaptionPropertyName, VersionPropertyName, BuildNumberPropertyName, ServicePackMajorPropertyName, ServicePackMinorPropertyName, OSArchitecturePropertyName)
                    + " FROM Win32_OperatingSystem";

                // To fetch the system information using WMI.
                using (ManagementObjectSearcher mos = new ManagementObjectSearcher(wmiQuery))
                {
                    using (ManagementObjectCollection moc = mos.Get())
                    {
                        foreach (ManagementObject o in moc)
                        {
                            caption = (string)o[CaptionPropertyName];
                            version = (string)o[VersionPropertyName];
                            sp_major = (UInt16)o[ServicePackMajorPropertyName];
                            sp_minor = (UInt16)o[ServicePackMinorPropertyName];
                            archit = (string)o[OSArchitecturePropertyName];

                            break;
                        }// foreach
                    }// using
                }//using

                OSInfo osInfo = new OSInfo();

                osInfo.Caption = caption;
                osInfo.Version = version;
                osInfo.ServicePackMajorVersion = sp_major;
                osInfo.ServicePackMinorVersion = sp_minor;
                osInfo.OSArchitecture = archit;

                return osInfo;
            }
            catch
            {
                return null;
            }
        }// OSInfo
    }
}
