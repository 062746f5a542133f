using ArcGIS.Core.Data.Raster;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a raster's spatial reference.
/// </summary>
internal static class acug
{
    public static void efoa(Raster raster, SpatialReference spatialReference) => raster.SetSpatialReference(spatialReference);
}
