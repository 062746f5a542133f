namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The layer a table source stands for.
/// </summary>
internal static class aldg
{
    public static ILayer ewgd(TableSource2 source) => source.Layer;
}
