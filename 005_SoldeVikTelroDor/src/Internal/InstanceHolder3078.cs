using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Tools.PolygonsToPolylines;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The id field setting of the tool.
/// </summary>
internal static class InstanceHolder3078
{
    public static IdField GetToolValue(PolygonsToPolylinesTool tool) => tool.IdField;
}
