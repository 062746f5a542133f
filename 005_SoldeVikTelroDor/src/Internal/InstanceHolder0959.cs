namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a field parameter adds its field.
/// </summary>
internal static class InstanceHolder0959
{
    public static bool ctes(FieldParameter parameter) => parameter.AddField;
}
