using SoldeVik.TelroDor.Tools.ConstrainedThiessenPolygons;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.BuildConstrainedThiessenPolygons
{
    public class ConstrainedThiessenPolygonsItem : ToolItem<ConstrainedThiessenPolygonsTool>
    {
    }
}
