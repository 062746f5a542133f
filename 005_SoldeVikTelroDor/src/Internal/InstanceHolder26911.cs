using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The polyline a builder holds.
/// </summary>
internal static class InstanceHolder26911
{
    public static Polyline dtqy(PolylineBuilderEx builder) => builder.ToGeometry();
}
