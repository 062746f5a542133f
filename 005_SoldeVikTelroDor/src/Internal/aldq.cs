namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The text shown for a path source: its path.
/// </summary>
internal static class aldq
{
    public static string ewgx(PathSource source) => source.DataSourcePath;
}
