/*
 * Tool item for Polylines2PolygonsTool; every behaviour comes from the generic ToolItem base.
 */
using SoldeVik.TelroDor.Tools.PolylinesToPolygons;

namespace SoldeVik.TelroDor.UI.Tools.Polylines2Polygons
{
    public class Polylines2PolygonsItem : SoldeVik.TelroDor.UI.Common.Commands.ToolItem<SoldeVik.TelroDor.Tools.PolylinesToPolygons.Polylines2PolygonsTool> { }
}
