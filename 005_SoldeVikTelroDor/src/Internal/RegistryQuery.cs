using System;
using Microsoft.Win32;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Registry lookups for the installed product and the current user's settings
    /// </summary>
    internal static class RegistryQuery
    {
        /// <summary>
        /// Find an installed software by display name
        /// </summary>
        /// <param name="parentKey"></param>
        /// <param name="displayName">Display name looking for (no wildcards)</param>
        /// <returns></returns>
        private static string? FindByDisplayName(RegistryKey parentKey, string displayName)
        {
            string[] nameList = parentKey.GetSubKeyNames();
            for (int i = 0; i < nameList.Length; i++)
            {
                RegistryKey? regKey = parentKey.OpenSubKey(nameList[i]);
                try
                {
                    if (!((string)regKey!.GetValue("DisplayName")).Equals(displayName)) continue;
                    return (string)regKey.GetValue("InstallLocation");
                }
                catch
                {
                }
                finally
                {
                    if (regKey is not null)
                        regKey.Dispose();
                }
            }
            return "";
        }
        /// <summary>
        /// Opens and closes the uninstall key of the local machine; always returns null
        /// </summary>
        public static string? ProbeLocalMachineKey()
        {
            RegistryKey? regKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\");
            try
            {
            }
            finally
            {
                if (regKey is not null)
                    regKey.Dispose();
            }
            return null;
        }
        /// <summary>
        /// Read a setting from the current user registry
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static object? ReadCurrentUserValue(string folder, string key)
        {
            RegistryKey? regKey = Registry.CurrentUser.OpenSubKey(folder);
            {
                try
                {
                    if (regKey is not null)
                        return regKey.GetValue(key);
                }
                finally
                {
                    if (regKey is not null)
                        regKey.Dispose();
                }
            }
            return null;
        }
        /// <summary>
        /// Name of the principal product we have to work with
        /// </summary>
        public static string ProductDisplayName = "SoldeVik Pro";
    }
}
