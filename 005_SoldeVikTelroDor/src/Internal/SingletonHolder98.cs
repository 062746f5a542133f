namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder98
{
    public static void fesg(Polyline2 polyline, Segment2[] segments) => polyline.AddPart(segments);
}
