// Stand-in for the GIS host's SDK: the host's licence. The stand-in host holds no licence: its level is the lowest (a check for Standard
// or Advanced refuses) and no licence code has an expiration date.
using System;

namespace ArcGIS.Core.Licensing {
	public static class LicenseInformation {
		public static LicenseLevels Level => LicenseLevels.Basic;

		public static DateTime? GetExpirationDate(LicenseCodes code) => null;
	}
}
