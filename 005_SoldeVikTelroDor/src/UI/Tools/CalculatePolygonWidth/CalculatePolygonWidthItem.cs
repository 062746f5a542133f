/*
 * Exposes CalculatePolygonWidthTool as a UI tool item through the generic ToolItem base.
 */
using SoldeVik.TelroDor.Tools.CalculatePolygonWidth;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.CalculatePolygonWidth
{
    public class CalculatePolygonWidthItem : ToolItem<CalculatePolygonWidthTool>
    {
    }
}
