namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The message of the map overlays' spatial reference check (active map): a hidden string that no resource of the part names (null).
/// </summary>
internal static class InstanceHolder1752
{
    public static string GetText() => null;
}
