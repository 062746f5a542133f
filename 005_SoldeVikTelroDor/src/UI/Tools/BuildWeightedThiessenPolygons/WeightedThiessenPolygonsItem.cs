using SoldeVik.TelroDor.Tools.WeightedThiessenPolygons;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.BuildWeightedThiessenPolygons
{
    public class WeightedThiessenPolygonsItem : ToolItem<WeightedThiessenPolygonsTool>
    {
    }
}
