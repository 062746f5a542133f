namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder3614
{
    public static SoldeVik.Algorithms.Core.Geometry.Geometry ffmm(ArcGIS.Core.Geometry.Geometry geometry) => geometry.ToCoreGeometry2D();
}
