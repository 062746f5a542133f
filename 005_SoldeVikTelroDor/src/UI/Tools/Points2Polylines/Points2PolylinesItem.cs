/*
 * Tool item for Points2PolylinesTool; every behaviour comes from the generic ToolItem base.
 */
using SoldeVik.TelroDor.Tools.PointsToPolylines;

namespace SoldeVik.TelroDor.UI.Tools.Points2Polylines
{
    public class Points2PolylinesItem : SoldeVik.TelroDor.UI.Common.Commands.ToolItem<SoldeVik.TelroDor.Tools.PointsToPolylines.Points2PolylinesTool> { }
}
