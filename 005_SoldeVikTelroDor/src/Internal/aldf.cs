namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The layer a map source stands for.
/// </summary>
internal static class aldf
{
    public static ILayer ewgb(MapSource source) => source.Layer;
}
