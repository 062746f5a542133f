/*
 * Detects whether a supported Excel version is installed by checking that a COM ProgID resolves
 * and by walking registry subkeys. It picks a flag value from the highest version found and builds
 * random tokens. Versions are read lazily, so each call rereads the registry.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.Win32;

namespace SoldeVik.TelroDor.Internal
{
	internal static class OfficeEnvironment
	{
		private const string ExcelProgId = "Excel.Application";
		private const int MinimumExcelVersion = 11;

		public const int DefaultFlags = 256;
		public const int ExtendedFlags = 16384;
		public const int WideFlags = 65536;
		public const int MaxFlags = 1048576;

		public static bool HasSupportedExcelVersion()
		{
			if (IsExcelRegistered())
			{
				return GetInstalledExcelVersions().Any(IsSupportedVersion);
			}
			return false;
		}

		private static bool IsExcelRegistered()
		{
			return Type.GetTypeFromProgID(StringDecoder.Decode("", 58443)) != null;
		}

		private static bool IsSupportedVersion(int version)
		{
			return version >= MinimumExcelVersion;
		}

		private static IEnumerable<int> GetInstalledExcelVersions()
		{
			// Opens a key under HKEY_CURRENT_USER read-only; if it is missing, the sequence is
			// empty.
			RegistryKey officeKey = Registry.CurrentUser.OpenSubKey(StringDecoder.Decode("", 60476), false);
			if (officeKey == null)
			{
				yield break;
			}
			using (officeKey)
			{
				foreach (string name in officeKey.GetSubKeyNames())
				{
					double version;
					// Only subkey names that parse as invariant-culture numbers, such as "16.0",
					// count as versions.
					if (!double.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out version))
					{
						continue;
					}
					// A version counts only if this child key exists and a matching class key
					// exists under HKEY_CLASSES_ROOT; both keys are opened only to test that they
					// are present.
					using (RegistryKey excelKey = officeKey.OpenSubKey(name + StringDecoder.Decode("", 61285), false))
					{
						if (excelKey == null)
						{
							continue;
						}
					}
					int majorVersion = (int)SharedInstanceHolder273.tzz(version);
					using (RegistryKey classKey = Registry.ClassesRoot.OpenSubKey(StringDecoder.Decode("", 58495) + majorVersion.ToString(), false))
					{
						if (classKey == null)
						{
							continue;
						}
					}
					yield return majorVersion;
				}
			}
		}

		public static int GetMaxVersionFlags()
		{
			// A highest version of exactly 11 gives DefaultFlags; only versions above 11 give
			// ExtendedFlags.
			if (IsExcelRegistered() && GetInstalledExcelVersions().Max() > MinimumExcelVersion)
			{
				return ExtendedFlags;
			}
			return DefaultFlags;
		}

		public static string CreateUniqueToken()
		{
			Guid guid = Guid.NewGuid();
			// The 16 GUID bytes become 24 Base64 characters. '+' and '/' are swapped for '_' and
			// '-', then a decoded substring is removed.
			return Convert.ToBase64String(guid.ToByteArray()).Replace('+', '_').Replace('/', '-').Replace(StringDecoder.Decode("", 60494), string.Empty);
		}
	}
}
