/*
 * Exposes Table2ExcelTool as a UI item through the generic ToolItem base, adding no members.
 */
using SoldeVik.TelroDor.Tools.TableToExcel;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.Export2Excel {
    public class Table2ExcelItem : ToolItem<Table2ExcelTool> {
    }
}
