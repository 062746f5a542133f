/*
 * Tool item for OutsideCenterLinesTool; every behaviour comes from the generic ToolItem base.
 */
using SoldeVik.TelroDor.Tools.OutsideCenterLines;

namespace SoldeVik.TelroDor.UI.Tools.OutsideCenterLines
{
    public class OutsideCenterLinesItem : SoldeVik.TelroDor.UI.Common.Commands.ToolItem<SoldeVik.TelroDor.Tools.OutsideCenterLines.OutsideCenterLinesTool> { }
}
