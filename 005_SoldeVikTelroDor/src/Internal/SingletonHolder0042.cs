namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Writes a GPX document to a file.
/// </summary>
internal static class SingletonHolder0042
{
    public static void Save(IGpxSource gpx, string path) => gpx.ExportToPath(path);
}
