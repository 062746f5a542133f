using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The spatial reference a datum transformation goes to.
/// </summary>
internal static class InstanceHolder47210
{
    public static SpatialReference dugo(DatumTransformation transformation) => transformation.OutputSpatialReference;
}
