/*
 * Exposes ConvertPolygonsToCenterLinesTool as a UI tool item through the generic ToolItem base.
 */
using SoldeVik.TelroDor.Tools.CenterLines;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.CenterLines
{
    public class ConvertPolygonsToCenterLinesItem : ToolItem<ConvertPolygonsToCenterLinesTool>
    {
    }
}
