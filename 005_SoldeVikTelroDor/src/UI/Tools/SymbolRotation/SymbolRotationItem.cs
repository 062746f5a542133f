/*
 * Ribbon button for the symbol rotation tool, with all behaviour inherited from ToolItem.
 */
using SoldeVik.TelroDor.Tools.SymbolRotation;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.SymbolRotation
{
    public class SymbolRotationItem : ToolItem<SymbolRotationTool>
    {
    }
}
