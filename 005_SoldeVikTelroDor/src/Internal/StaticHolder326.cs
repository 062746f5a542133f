namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// An empty validation result.
/// </summary>
internal static class StaticHolder326
{
    public static IMessageLog cwws() => ValidationHelpers.CreateEmpty();
}
