/*
 * Tool item for PolygonsToPolylinesTool; every behaviour comes from the generic ToolItem base.
 */
using SoldeVik.TelroDor.Tools.PolygonsToPolylines;

namespace SoldeVik.TelroDor.UI.Tools.Polygons2Polylines
{
    public class Polygons2PolylinesItem : SoldeVik.TelroDor.UI.Common.Commands.ToolItem<SoldeVik.TelroDor.Tools.PolygonsToPolylines.PolygonsToPolylinesTool> { }
}
