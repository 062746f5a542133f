namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a dataset list takes several datasets.
/// </summary>
internal static class vtg
{
    public static bool drmo(SourceItemList list) => list.IsMultiValue;
}
