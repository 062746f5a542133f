namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The message of the map overlays' spatial reference check.
/// </summary>
internal static class InstanceHolder1802
{
    public static string GetText() => "The 'Custom' Spatial Reference is not a projected Spatial Reference.";
}
