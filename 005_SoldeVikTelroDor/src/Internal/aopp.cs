namespace SoldeVik.TelroDor.Internal;

internal static class aopp
{
    public static string fdew() => "{0} can't be negative.";
}
