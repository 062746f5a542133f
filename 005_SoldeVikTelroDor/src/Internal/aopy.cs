namespace SoldeVik.TelroDor.Internal;

internal static class aopy
{
    public static string fdfo() => "{0} must be between {1} and {2}.";
}
