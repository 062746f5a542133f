using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Tools.SplitPolygons;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder3148
{
    public static IdField GetToolValue(SplitPolygonsTool tool) => tool.IdField;
}
