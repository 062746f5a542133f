namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the GPX file an export writes.
/// </summary>
internal static class SingletonHolder0032
{
    public static string GetOutputPath(GpxExportOptions options) => options.DocumentName;
}
