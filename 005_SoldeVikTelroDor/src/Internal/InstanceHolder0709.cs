namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The field name a field parameter holds.
/// </summary>
internal static class InstanceHolder0709
{
    public static string GetText(FieldParameter parameter) => parameter.Value;
}
