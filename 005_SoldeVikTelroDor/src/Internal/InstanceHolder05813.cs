using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The unit whose square measures a spatial reference's areas: a projected one's linear unit; none for a geographic one.
/// </summary>
internal static class InstanceHolder05813
{
    public static Unit GetAreaUnit(SpatialReference spatialReference) => spatialReference.IsProjected ? spatialReference.Unit : null;

    public static Unit GetUnit(SpatialReference spatialReference) => spatialReference.Unit;
}
