/*
 * Tool item for Points2PolygonsTool; every behaviour comes from the generic ToolItem base.
 */
using SoldeVik.TelroDor.Tools.PointsToPolygons;

namespace SoldeVik.TelroDor.UI.Tools.Points2Polygons
{
    public class Points2PolygonsItem : SoldeVik.TelroDor.UI.Common.Commands.ToolItem<SoldeVik.TelroDor.Tools.PointsToPolygons.Points2PolygonsTool> { }
}
