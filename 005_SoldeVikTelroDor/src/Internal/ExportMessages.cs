namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the GPX export's message for a geometry it can't write.
/// </summary>
internal static class ExportMessages
{
    public static string GetInvalidGeometryMessage() => Properties.Resources.GpxInvalidGeometry;
}
