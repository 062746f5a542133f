namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder94
{
    public static Polygon2 fery() => new Polygon2();
}
