using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A point comparer over a spatial reference's tolerances.
/// </summary>
internal static class SingletonHolder007
{
    public static MapPointComparer ehvg(bool compareZ, bool compareM, SpatialReference spatialReference) => new MapPointComparer(compareZ, compareM, spatialReference);
}
