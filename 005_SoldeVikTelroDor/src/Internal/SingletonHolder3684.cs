namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder3684
{
    public static Polyline2 ffna(Segment2[] part) => new Polyline2(part);
}
