namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The data source an input parameter holds (its first entry).
/// </summary>
internal static class InstanceHolder4628
{
    public static IDataSource GetDataSource(SourceItemList parameter) => parameter.FirstEntry;
}
