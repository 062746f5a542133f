namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The data source a dataset list holds (its first entry).
/// </summary>
internal static class InstanceHolder4628
{
    public static IDataSource cugy(SourceItemList list) => list.FirstEntry;
}
