/*
 * Gives the xlsx column limit of 16384 and passes the Excel-install check through to
 * ExcelSupportChecker.
 */
using Microsoft.Win32;
using SoldeVik.TelroDor.Geoprocessing.Data;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Geoprocessing.Utilities
{
	public static class ExcelGpUtilities
	{
		public static int XlsxMaxColumnCount => 16384;

		public static bool IsSupportedExcelVersionInstalled()
		{
			return ExcelSupportChecker.IsInstalled();
		}
	}
}
