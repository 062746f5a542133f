namespace SoldeVik.TelroDor.Internal;

internal static class aoqp
{
    public static string fdgw() => "'{0}' is not a valid {1}.";
}
