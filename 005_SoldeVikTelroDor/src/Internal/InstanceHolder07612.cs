namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder07612
{
    public static string Resolve((string, string) parts) => parts.Item1;
}
