namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The field name a field parameter holds.
/// </summary>
internal static class StaticHolder2792
{
    public static string czsm(FieldParameter parameter) => parameter.Value;
}
