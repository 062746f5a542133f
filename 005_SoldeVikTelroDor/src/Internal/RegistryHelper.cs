using System.Collections.Generic;
using Microsoft.Win32;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// A list of strings kept under a key of the user's registry as the values prefix0, prefix1, ...
    /// </summary>
    internal static class RegistryHelper
    {
        public static void WriteStringList(string keyPath, string valuePrefix, IEnumerable<string> values)
        {
            using RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath);
            int index = 0;
            foreach (string value in values)
                key.SetValue(valuePrefix + index++, value);
            while (key.GetValue(valuePrefix + index) != null)
                key.DeleteValue(valuePrefix + index++);
        }

        public static IEnumerable<string> ReadStringList(string keyPath, string valuePrefix)
        {
            var result = new List<string>();
            using RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath);
            if (key == null)
                return result;
            for (int index = 0; key.GetValue(valuePrefix + index) is string value; index++)
                result.Add(value);
            return result;
        }
    }
}
