namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A dropped folder path as a data source.
/// </summary>
internal static class SingletonHolder2772
{
    public static IDataSource elod(string path) => new PathSource(path);
}
