using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder20512
{
    public static SpatialReference GetSpatialReference(AlignmentSettings settings) => settings.Crs;
}
