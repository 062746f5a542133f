using System.Globalization;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the current thread's culture.
/// </summary>
internal static class SecondaryCultureReader
{
    public static CultureInfo Read(ExcelExportHelper.ComInvoker invoker) => invoker.CurrentCulture;
}
