namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The warning of an area measured in the input's geographic coordinate system.
/// </summary>
internal static class SharedInstanceHolder162
{
    public static string CreateGeographicInputWarning() => SoldeVik.TelroDor.Tools.Properties.Resources.FillHoles_Warning_InputSpatialReferenceGeographic;
}
