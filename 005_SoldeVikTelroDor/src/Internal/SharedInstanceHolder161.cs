using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Offers the area units of a spatial reference on a numeric parameter.
/// </summary>
internal static class SharedInstanceHolder161
{
    public static void SetSpatialReference(NumericParameter parameter, SpatialReference spatialReference) => parameter.UpdateUnitsFromSpatialReference(spatialReference);
}
