namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The message of a fill holes run that met only empty geometries.
/// </summary>
internal static class SharedInstanceHolder159
{
    public static string CreateEmptyFilterMessage() => SoldeVik.TelroDor.Tools.Properties.Resources.FillHoles_EmptyGeometryMessage;
}
