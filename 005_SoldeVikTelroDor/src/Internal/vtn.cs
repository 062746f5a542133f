namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The dataset options of a dataset list.
/// </summary>
internal static class vtn
{
    public static DatasetOptions drnc(SourceItemList list) => list.Owner;
}
