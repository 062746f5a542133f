namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The geoprocessing tool value of an optional flag (null for unset).
/// </summary>
internal static class gwd
{
    public static string cnyt(bool? value) => value.HasValue ? (value.Value ? "true" : "false") : null;
}
