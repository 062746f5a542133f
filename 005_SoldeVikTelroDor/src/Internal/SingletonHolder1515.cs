namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder1515
{
    public static string cnrl(string first, string second) => string.Concat(first, second);
    public static string Concat(string first, string second) => string.Concat(first, second);
}
