using SoldeVik.TelroDor.UI.Common.Commands;
using SoldeVik.TelroDor.Tools.ModifyTable;
using SoldeVik.TelroDor.Utilities;
using SoldeVik.TelroDor.WinForms;
namespace SoldeVik.TelroDor.UI.Tools.ModifyTable
{
    public class ModifyTableItem : ToolItem<ModifyTableTool>
    {
    }
}
