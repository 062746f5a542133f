namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder198
{
    public static string fjit(KmlSchema schema) => schema.Parent;
}
