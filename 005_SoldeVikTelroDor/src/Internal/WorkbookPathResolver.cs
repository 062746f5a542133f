using Microsoft.Office.Interop.Excel;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the Excel program's workbooks.
/// </summary>
internal static class WorkbookPathResolver
{
    public static Workbooks GetWorkbooks(Application application) => application.Workbooks;
}
