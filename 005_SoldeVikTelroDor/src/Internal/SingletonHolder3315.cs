namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder3315
{
    public static string cofi(string format, object arg) => string.Format(format, arg);

    public static string Format(string format, object arg) => string.Format(format, arg);
}
