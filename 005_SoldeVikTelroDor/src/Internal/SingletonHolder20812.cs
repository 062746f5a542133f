namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder20812
{
    public static void SetBasePoint(Origin origin, double x) => origin.X = x;
}
