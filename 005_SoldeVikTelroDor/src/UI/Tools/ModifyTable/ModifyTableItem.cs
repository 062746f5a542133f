/*
 * Presents ModifyTableTool as a command item, with all behaviour inherited from ToolItem.
 */
using SoldeVik.TelroDor.UI.Common.Commands;
using SoldeVik.TelroDor.Tools.ModifyTable;
using SoldeVik.TelroDor.Utilities;
namespace SoldeVik.TelroDor.UI.Tools.ModifyTable
{
    public class ModifyTableItem : ToolItem<ModifyTableTool>
    {
    }
}
