namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder2014
{
    public static void ffae(PolygonAligner2 aligner, Point2D2 settings) => aligner.SetSettings(settings);
}
