namespace SoldeVik.TelroDor.Internal;

internal static class oi
{
    public static LicenseDetails[] eco(ActivationContext context, string first, string second, int count) => context.ListKeys(first, second, count);
}
