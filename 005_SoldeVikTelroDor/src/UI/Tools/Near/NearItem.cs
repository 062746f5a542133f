/*
 * Declares a tool item for NearUITool; all behaviour comes from ToolItem.
 */
using SoldeVik.TelroDor.Tools.Near;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.Near
{
    public class NearItem : SoldeVik.TelroDor.UI.Common.Commands.ToolItem<SoldeVik.TelroDor.Tools.Near.NearUITool> { }
}
