using Microsoft.Office.Interop.Excel;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a worksheet's range at an address.
/// </summary>
internal static class RangeReader
{
    public static Range GetRange(Worksheet worksheet, object cell1, object cell2) => worksheet.get_Range(cell1, cell2);
}
