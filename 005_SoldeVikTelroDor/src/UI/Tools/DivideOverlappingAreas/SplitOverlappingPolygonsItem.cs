/*
 * Declares a ribbon item type whose behaviour comes entirely from ToolItem bound to
 * SplitOverlappingPolygonsTool.
 */
using SoldeVik.TelroDor.Tools.DivideOverlappingAreas;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.DivideOverlappingAreas
{
    public class SplitOverlappingPolygonsItem : ToolItem<SplitOverlappingPolygonsTool>
    {
    }
}
