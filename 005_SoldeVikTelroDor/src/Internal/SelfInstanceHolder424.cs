namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A new instance of the part's settings class.
/// </summary>
internal static class SelfInstanceHolder424
{
    public static SoldeVik.TelroDor.Properties.Settings CreateSettings() => new SoldeVik.TelroDor.Properties.Settings();
}
