namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder2054
{
    public static Polyline2 ffam(PolygonAligner2 aligner, Polyline2 polygon) => aligner.Align(polygon);
}
