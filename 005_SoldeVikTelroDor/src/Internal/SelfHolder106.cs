namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder106
{
    public static string fjbr(KmlSchema schema) => schema.Name;
}
