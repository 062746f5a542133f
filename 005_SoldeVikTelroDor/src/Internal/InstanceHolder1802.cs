namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The message of the map overlays' spatial reference check (custom spatial reference): a hidden string that no resource of the part names (null).
/// </summary>
internal static class InstanceHolder1802
{
    public static string GetText() => null;
}
