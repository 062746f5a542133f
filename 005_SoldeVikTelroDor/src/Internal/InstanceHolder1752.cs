namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The message of the map overlays' spatial reference check.
/// </summary>
internal static class InstanceHolder1752
{
    public static string GetText() => "The active map has no projected Spatial Reference: the lengths and areas can't be measured in its units.";
}
