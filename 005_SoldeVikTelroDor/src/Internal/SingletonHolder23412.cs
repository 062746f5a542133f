using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Wraps a spatial reference of the host as the part's spatial reference.
/// </summary>
internal static class SingletonHolder23412
{
    public static Objects.Geometry.ISpatialReference dyag(SpatialReference spatialReference) => spatialReference.ObtainProxy();

    public static Objects.Geometry.ISpatialReference ToSpatialReference(SpatialReference spatialReference) => spatialReference.ObtainProxy();
}
