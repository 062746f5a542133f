using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Wraps the host's spatial reference in the part's.
/// </summary>
internal static class SingletonHolder23412
{
    public static ISpatialReference dyag(SpatialReference spatialReference) => spatialReference.ObtainProxy();
}
