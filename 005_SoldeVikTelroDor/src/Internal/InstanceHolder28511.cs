using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder28511
{
    public static bool dtse(SpatialReference first, SpatialReference second, bool compareVerticalCoordinateSystems) => SpatialReference.AreEqual(first, second, compareVerticalCoordinateSystems);
}
