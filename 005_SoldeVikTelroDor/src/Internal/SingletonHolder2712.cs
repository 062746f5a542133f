namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A dropped path that can't be taken, with the reason.
/// </summary>
internal static class SingletonHolder2712
{
    public static IDataSource elnr(string path, UpdateMode error) => FailedDataSource.Create(path, error);
}
