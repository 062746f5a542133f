namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder1974
{
    public static double fezw(Origin origin) => origin.X;
}
