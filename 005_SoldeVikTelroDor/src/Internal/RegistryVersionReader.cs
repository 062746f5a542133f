/*
 * Determines the installed product version from the 32-bit view of the local machine registry. The
 * key is opened in a using block so it is closed after reading, and a missing key throws.
 */
using System;
using Microsoft.Win32;

namespace SoldeVik.TelroDor.Internal;

internal static class RegistryVersionReader
{
    public static Version GetInstalledVersion()
    {
        Version version;
        using (
            RegistryKey? registryKey = RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, RegistryView.Registry32)
                .OpenSubKey(@"SOFTWARE\ESRI\ArcGISPro")
        )
        {
            bool flag = registryKey == null;
            if (flag)
            {
                throw InternalException.Create("ArcGIS Pro registry key is missing");
            }
            int num = (int)registryKey!.GetValue("ReleaseBuild", null)!;
            // Each listed ReleaseBuild number maps to a fixed version, with several builds sharing
            // one version; any other build falls back to parsing the string Version value.
            switch (num)
            {
                case 378389:
                    version = new Version("2.5");
                    break;
                case 378675:
                case 378758:
                    version = new Version("2.6");
                    break;
                case 379893:
                    version = new Version("2.7");
                    break;
                case 393295:
                case 393297:
                    version = new Version("2.9");
                    break;
                case 394254:
                case 394271:
                    version = new Version("3.0");
                    break;
                default:
                    version = new System.Version((string)registryKey.GetValue("Version", null)!);
                    break;
            }
        }
        return version;
    }
}
