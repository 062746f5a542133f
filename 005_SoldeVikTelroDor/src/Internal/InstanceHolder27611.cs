using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder27611
{
    public static bool dtrm(Geometry geometry) => geometry == null || geometry.IsEmpty;

    public static bool IsNullOrEmpty(Geometry geometry) => geometry == null || geometry.IsEmpty;

    public static bool IsEmpty(Geometry geometry) => geometry == null || geometry.IsEmpty;
}
