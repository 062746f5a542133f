namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The full path of a data source's dataset.
/// </summary>
internal static class aaau
{
    public static string GetFullPath(DataSource source) => source.GetFullPath();
}
