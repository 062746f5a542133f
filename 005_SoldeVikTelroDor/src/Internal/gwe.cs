namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The geoprocessing tool value of an optional flag (null for unset).
/// </summary>
internal static class gwe
{
    public static string cnyv(bool? value) => value.HasValue ? (value.Value ? "true" : "false") : null;
}
