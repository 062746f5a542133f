/*
 * Reads the default value of a registry key under HKEY_CLASSES_ROOT, trims it to a file path and
 * returns that path only if the file exists; otherwise it returns null.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace SoldeVik.TelroDor.Internal {

	internal static class RegisteredAppLocator {

		internal static string FindDefaultAppPath ()
		{
			try {
				string path = null;
				using (RegistryKey key = Registry.ClassesRoot.OpenSubKey (StringResourceDecoder.Decrypt ("", 57734), false)) {
					if (key != null) {
						path = Convert.ToString (key.GetValue (null));
						string marker = StringResourceDecoder.Decrypt ("", 58970);
						int index = path.IndexOf (marker);
						// The cut keeps the marker itself and drops everything after it.
						if (index >= 0)
							path = path.Substring (0, index + marker.Length);
						if (path[0] == '"')
							path = path.Substring (1);
					}
				}
				// A missing key leaves path null, which File.Exists rejects, so null is returned.
				if (File.Exists (path))
					return path;
			} catch (Exception ex) {
				SingletonHolder0384.LogError (ex, StringResourceDecoder.Decrypt ("", 62197));
			}
			return null;
		}
	}
}
