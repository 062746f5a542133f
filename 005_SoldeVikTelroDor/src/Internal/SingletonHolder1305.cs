namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder1305
{
    public static string Join2(string first, string second, string third) => string.Concat(first, second, third);
}
