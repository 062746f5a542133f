using SoldeVik.TelroDor.Tools.BuildThiessenPolygons;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.BuildThiessenPolygons
{
    public class BuildThiessenPolygonsItem : ToolItem<BuildThiessenPolygonsTool>
    {
    }
}
