using ArcGIS.Core.Geometry;
<<<<<<< HEAD
using SoldeVik.TelroDor.Objects.Geometry;
=======
>>>>>>> main

namespace SoldeVik.TelroDor.Internal;

/// <summary>
<<<<<<< HEAD
/// Wraps the host's spatial reference in the part's.
/// </summary>
internal static class SingletonHolder23412
{
    public static ISpatialReference dyag(SpatialReference spatialReference) => spatialReference.ObtainProxy();
=======
/// Wraps a spatial reference of the host as the part's spatial reference.
/// </summary>
internal static class SingletonHolder23412
{
    public static Objects.Geometry.ISpatialReference dyag(SpatialReference spatialReference) => spatialReference.AsSpatialReference();
>>>>>>> main
}
