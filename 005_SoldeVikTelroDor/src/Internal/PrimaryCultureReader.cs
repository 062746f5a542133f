using System.Globalization;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the culture of the Excel program's user interface.
/// </summary>
internal static class PrimaryCultureReader
{
    public static CultureInfo Read(ExcelExportHelper.ComInvoker invoker) => invoker.Culture;
}
