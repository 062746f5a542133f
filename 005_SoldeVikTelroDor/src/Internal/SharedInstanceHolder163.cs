namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The warning of an area measured in a geographic coordinate system.
/// </summary>
internal static class SharedInstanceHolder163
{
    public static string CreateGeographicWarning() => SoldeVik.TelroDor.Tools.Properties.Resources.FillHoles_Warning_MetersProjection;
}
