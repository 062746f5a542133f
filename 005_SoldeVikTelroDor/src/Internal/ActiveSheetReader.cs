using Microsoft.Office.Interop.Excel;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a workbook's active sheet.
/// </summary>
internal static class ActiveSheetReader
{
    public static object GetActiveSheet(Workbook workbook) => workbook.ActiveSheet;
}
