namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The extent of a spatial source.
/// </summary>
internal static class FileItemWrapper
{
    public static IEnvelope GetExtent(ISpatialDataSource source) => source.Extent;
}
