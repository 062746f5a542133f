namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder1994
{
    public static double ffaa(Origin origin) => origin.Y;
}
