namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder97
{
    public static Polyline2 fese() => new Polyline2();
}
