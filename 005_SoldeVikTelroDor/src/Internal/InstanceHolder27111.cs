using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The shape of a feature.
/// </summary>
internal static class InstanceHolder27111
{
    public static Geometry GetShape(Feature feature) => feature.GetShape();
}
